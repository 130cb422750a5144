using System.Linq;
using System.Diagnostics.Contracts;

using System;

using SolmeTor.Core.Enums;
using SolmeTor.Core.Extensions;


namespace SolmeTor.Core.Helpers
{
    /// <summary>
    /// Date helpers for merging, lenient parsing, Unix seconds and tolerant comparison.
    /// </summary>
    public static class DateTimeUtil
    {
        /// <summary>
        /// Take the date part of a date/time and substitute, ignoring the result, the time part of the date/time with another date/time.
        /// </summary>
        /// <param name="datePart">The date/time for the "date part".</param>
        /// <param name="timePart">The date/time for the "time part".</param>
        /// <returns>The new mixed date/time.</returns>
        public static DateTime MergeDateTimeParts(DateTime datePart, DateTime timePart)
        {
            // Milliseconds are dropped and the result's Kind is Unspecified, whatever the inputs
            // carry.
            return new DateTime(datePart.Year, datePart.Month, datePart.Day, timePart.Hour, timePart.Minute, timePart.Second);
        }

        /// <summary>
        /// Take the date part of a date/time and substitute, ignoring the result, the time part of the date/time with another date/time.
        /// </summary>
        /// <param name="datePart">The date/time for the "date part".</param>
        /// <param name="timePart">The date/time for the "time part".</param>
        /// <returns>The new mixed date/time.</returns>
        public static DateTime? MergeDateTimeParts(DateTime? datePart, DateTime? timePart, DateTime emptyDateTime = default(DateTime))
        {
            // Null only when both parts are missing.
            if (!datePart.HasValue && !timePart.HasValue)
            {
                return null;
            }
            // A missing part takes emptyDateTime's date or time. With the default, a missing time
            // becomes midnight and a missing date becomes 0001-01-01.
            return MergeDateTimeParts(datePart ?? emptyDateTime, timePart ?? emptyDateTime);
        }

        /// <summary>
        /// Try to parse a string into an actual date/time.
        /// </summary>
        /// <remarks>
        /// Allowed formats:
        ///     Anything that the standard .Net DateTime.Parse would accept.
        ///     Years AND two-digits years are always four digit years.
        ///     The following rules apply to "numeric" date values (e.g., "030413"):
        ///     
        ///         6 Digits ["yymmdd"]
        ///         
        ///             Default check, then: if format is YearMonthDay, stretch to MonthDayYear else vise versa.
        ///
        ///         8 Digits ["yyyymmdd"]
        ///         
        ///             Default check, then: if format is MonthDayYear, allow to YearMonthDay else vise versa.
        ///
        ///     All other lengths are failures.
        /// </remarks>
        /// <param name="date">The text date.</param>
        /// <param name="parsedDateTime">The date/time (only set when we actually parse, could be beyond our specification above).</param>
        /// <param name="allowFutureDate">Whether or not we should allow future dates.</param>
        /// <param name="dateFormatSelector">The date format we are expecting the form of the "numeric" dates to be in</param>
        /// <returns>True if the text was succesfully converted.</returns>
        public static bool TryParseDate(string date, out DateTime parsedDateTime, bool allowFutureDate = false, DateFormat dateFormatSelector = DateFormat.YearMonthDay)
        {
            // Null, empty and whitespace-only text fail with parsedDateTime set to default.
            if (string.IsNullOrWhiteSpace(date))
            {
                parsedDateTime = default(DateTime);
                return false;
            }

            // Try the normal C# way first.
            if (DateTime.TryParse(date, out parsedDateTime))
            {
                return true;
            }

            // Just get the numbers
            var sb = new System.Text.StringBuilder();
            // All non-digits are discarded, so "03/04/13" and "030413" are read alike.
            foreach (var c in date.Where(char.IsDigit))
            {
                sb.Append(c);
            }

            var cleanedDate = sb.ToString();

            // Now check the length of the cleaned up date:
            //  6 : "yymmdd" style
            //  8 : "yyyymmdd" style
            switch (cleanedDate.Length)
            {

#region length == 6

                // With YearMonthDay, "030413" is tried as 2003-04-13. If that fails, it is read as
                // MonthDayYear: month 03, day 04, 2013.
                case 6:
                    // yymmdd
                    var p1 = int.Parse(cleanedDate.Substring(0, 2));
                    var p2 = int.Parse(cleanedDate.Substring(2, 2));
                    var p3 = int.Parse(cleanedDate.Substring(4, 2));

                    // The client wants this value
                    if (_TryParse6DigitDate(p1, p2, p3, dateFormatSelector, allowFutureDate, out parsedDateTime))
                    {
                        return true;
                    }
                    
                    // The client doesn't want this value...so let's give in
                    // a little more if possible and hope the back-end can
                    // correct the problem...
                    var wantedAltDateFormat = dateFormatSelector == DateFormat.YearMonthDay ?
                        DateFormat.MonthDayYear : DateFormat.YearMonthDay;

                    // The fallback applies the same future-date rule as the first try.
                    return _TryParse6DigitDate(p1, p2, p3, wantedAltDateFormat, allowFutureDate, out parsedDateTime);

#endregion
#region length == 8

                // Eight digits are first read as yyyymmdd or mmddyyyy according to the selector,
                // then the other way.
                case 8:
                    // yyyymmdd

                    // Try to parse straight away
                    if (DateTime.TryParse(date, out parsedDateTime))
                    {
                        return true;
                    }

                    // The client wants this value
                    if (_TryParse8DigitDate(cleanedDate, dateFormatSelector, out parsedDateTime))
                    {
                        return true;
                    }

                    // The client doesn't want this value...so let's give in
                    // a little more if possible and hope the back-end can
                    // correct the problem...
                    wantedAltDateFormat = dateFormatSelector == DateFormat.YearMonthDay ?
                        DateFormat.MonthDayYear : DateFormat.YearMonthDay;

                    // Unlike the six-digit case, no future-date check is made here, so an
                    // eight-digit date may lie in the future even when allowFutureDate is false.
                    return _TryParse8DigitDate(cleanedDate, wantedAltDateFormat, out parsedDateTime);

#endregion
#region Default

                // Any digit count other than 6 or 8 fails, even if the text had separators.
                default:
                    // Nothing we wanted to parse did parse
                    parsedDateTime = default(DateTime);
                    return false;

#endregion
            }
        }

        private static bool _TryParse6DigitDate(int p1, int p2, int p3, DateFormat format, bool allowFutureDate, out DateTime dt)
        {
            // yymmdd

            if (p1 is < 0 or > 99 ||
                p2 is < 0 or > 99 ||
                p3 is < 0 or > 99)
            {
                dt = default(DateTime);
                return false;
            }

            int year, month, day;

            // YearMonthDay reads yymmdd, MonthDayYear reads mmddyy.
            switch (format)
            {
                case DateFormat.YearMonthDay:
                    year = p1;
                    month = p2;
                    day = p3;
                    break;

                case DateFormat.MonthDayYear:
                    month = p1;
                    day = p2;
                    year = p3;
                    break;

                // Should never actually be the case
                default:
                    dt = default(DateTime);
                    return false;
            }

            if (!_TryParseDate(year, month, day, out dt))
            {
                return false;
            }

            // A two-digit year is first put in the 2000s. When that date lies in the future, it
            // moves back a century, e.g. 991231 becomes 1999-12-31 while 2099-12-31 is still
            // ahead.
            if (!allowFutureDate && dt > DateTime.Now) // Only if we didn't allow future dates and we went beyond that
            {
                dt = dt.AddYears(-100);
            }

            return true;
        }

        private static bool _TryParse8DigitDate(string cleanedDate, DateFormat format, out DateTime dt)
        {
            if (cleanedDate.Length != 8)
            {
                dt = default(DateTime);
                return false;
            }

            int year, month, day;

            switch (format)
            {
                case DateFormat.YearMonthDay:
                    // yyyymmdd takes the year from the first four digits; mmddyyyy takes it from
                    // the last four.
                    year = int.Parse(cleanedDate.Substring(0, 4));
                    month = int.Parse(cleanedDate.Substring(4, 2));
                    day = int.Parse(cleanedDate.Substring(6, 2));
                    break;

                case DateFormat.MonthDayYear:
                    year = int.Parse(cleanedDate.Substring(4, 4));
                    month = int.Parse(cleanedDate.Substring(0, 2));
                    day = int.Parse(cleanedDate.Substring(2, 2));
                    break;

                // Should never actually be the case
                default:
                    dt = default(DateTime);
                    return false;
            }

            return _TryParseDate(year, month, day, out dt);
        }

        private static bool _TryParseDate(int year, int month, int day, out DateTime dt)
        {
            // Out of bounds
            if (year < 0 ||
                month < 1 || month > 12 ||
                day < 0 || day > 31)
            {
                dt = default(DateTime);
                return false;
            }

            // Every year under 100 is read as 20yy, so 0 becomes 2000.
            if (year < 100) // Y2K
            {
                year += 2000;
            }

            // The text is built as year/month/day and handed to DateTime.TryParse.
            return DateTime.TryParse($"{year}/{month:00}/{day:00}", out dt);
        }

        /// <summary>
        /// Try to parse a string into a year.
        /// </summary>
        /// <param name="year">The text year.</param>
        /// <param name="parsedYear">The year (only set when we actually parse).</param>
        /// <param name="allowFutureDate">Whether or not we should allow future years.</param>
        /// <returns>True if the text was succesfully converted.</returns>
        public static bool TryParseYear(string year, out int parsedYear, bool allowFutureDate = false)
        {
            // parsedYear stays 0 on every failure.
            parsedYear = 0;

            if (!string.IsNullOrEmpty(year))
            {
                // A two-digit year goes to the 2000s, e.g. "25" becomes 2025.
                if (year.Length == 2)
                {
                    if (!int.TryParse($"20{year}", out parsedYear))
                    {
                        // Not a valid result on the fore lead of 20; the result can't be anything else...
                        return false;
                    }
                    if (!allowFutureDate)
                    {
                        // If we don't allow future dates, then this can't be the right answer
                        if (parsedYear > (DateTime.Now.Year + 1))
                        {
                            // If this isn't a valid option on the "same century" as the current time,
                            // then this is actually referring to the last century relative to what
                            // we are comparing against.
                            if (!int.TryParse($"19{year}", out parsedYear))
                            {
                                // This shouldn't be a problem either; which means all options fail.
                                return false;
                            }
                        }
                    }
                    // The year the client is passing to the back end is ALWAYS a 4-digit year.
                    // Because this function is being called BY the client, it's the only place
                    // we need to expand it.
                    return true;
                }

                // A four-digit year must not pass the current year unless future dates are
                // allowed; three-digit and other lengths fail.
                if (year.Length == 4)
                {
                    return int.TryParse(year, out parsedYear) && (allowFutureDate || parsedYear <= DateTime.Now.Year);
                }
            }

            return false;
        }

        /// <summary>
        /// Marked UTC so the subtraction below compares against UTC values.
        /// </summary>
        private static readonly DateTime _EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Convert a DateTime into the number of seconds transpired since 1970-01-01 00:00:00 UTC
        /// </summary>
        /// <param name="dt">The <see cref="DateTime"/> to convert</param>
        /// <returns>The seconds since the epoch</returns>
        public static long ToEPOCH(DateTime dt)
        {
            // Local and Unspecified times are treated as local and converted to UTC first. The
            // cast truncates fractions of a second toward zero.
            return (long)(dt.ToUniversalTime() - _EPOCH).TotalSeconds;
        }

        /// <summary>
        /// Convert the number of seconds since the EPOCH (1970-01-01 00:00:00 UTC) into a local <see cref="DateTime"/>
        /// </summary>
        /// <param name="epoch">The seconds since the EPOCH</param>
        /// <returns>A localized <see cref="DateTime"/></returns>
        public static DateTime FromEPOCH(long epoch)
        {
            // The result has Kind Local, so ToEPOCH(FromEPOCH(n)) gives n back.
            return _EPOCH.AddSeconds(epoch).ToLocalTime();
        }

        public static long CurrentEpoch => DateTime.Now.ToEPOCH();

        /// <summary>
        /// The earliest value SQL Server's datetime type can hold.
        /// </summary>
        private static readonly DateTime _SQLDefaultDateTime = new DateTime(1753, 1, 1);

        public static DateTime SQLDefaultDateTime => _SQLDefaultDateTime;

        /// <summary>
        /// A comparison for DateTime that allows a margin of less than one millisecond.
        /// </summary>
        /// <param name="a">A date time.</param>
        /// <param name="b">Another date time.</param>
        /// <returns>True if the difference in dates is less than one millisecond.</returns>
        public static bool EqualsToMilliseconds(DateTime a, DateTime b)
        {
            // DateTime equality compares ticks only, ignoring Kind.
            if (a == b) return true;
            
            var diff = (a - b).TotalMilliseconds;
            // The margin is strict: 0.9 ms apart counts as equal, 1.0 ms does not.
            return diff > -1 && diff < 1;
        }

        /// <summary>
        /// A comparison for DateTime that allows a margin of less than one millisecond.
        /// </summary>
        /// <param name="a">A date time or null.</param>
        /// <param name="b">Another date time or null.</param>
        /// <returns>True if both values are identical, or if both values are not null and the difference in dates is less than one millisecond.</returns>
        public static bool EqualsToMilliseconds(DateTime? a, DateTime? b)
        {
            // Two nulls are equal; a null and a value never are.
            if (a == b) return true;
            if (a == null || b == null) return false;

            return EqualsToMilliseconds(a.Value, b.Value);
        }

        public static DateTime Max(DateTime a, DateTime b)
        {
            // On a tie b is returned, which matters only when Kind differs.
            return a > b ? a : b;
        }

        public static DateTime? Max(DateTime? a, DateTime? b)
        {
            // A null counts as absent, so only two nulls give null.
            if (a == null) return b;
            if (b == null) return a;
            return Max(a.Value, b.Value);
        }

        public static DateTime Min(DateTime a, DateTime b)
        {
            return a < b ? a : b;
        }

        public static DateTime? Min(DateTime? a, DateTime? b)
        {
            if (a == null) return b;
            if (b == null) return a;
            return Min(a.Value, b.Value);
        }

    }
}
