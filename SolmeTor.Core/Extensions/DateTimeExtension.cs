using System;

using SolmeTor.Core.Enums;
using SolmeTor.Core.Helpers;
using static System.String;


namespace SolmeTor.Core.Extensions
{
    /// <summary>
    /// Thin extension facade over DateTimeUtil. Every member forwards to it except the two
    /// non-nullable substitution methods, which build the value here.
    /// </summary>
    public static class DateTimeExtension
    {
        /// <summary>
        /// Take the date part of a date/time and substitute, ignoring the result, the time part of the date/time with another date/time.
        /// </summary>
        /// <param name="datePart">The date/time for the "date part".</param>
        /// <param name="timePart">The date/time for the "time part".</param>
        /// <returns>The new mixed date/time.</returns>
        public static DateTime SubstituteTimePart(this DateTime datePart, DateTime timePart)
        {
            // Seconds are the finest unit kept, so milliseconds and ticks are dropped, and the
            // result's Kind is Unspecified whatever either input had. For example, date 2020-03-05
            // 10:00 with time 1999-12-31 14:30:15.250 gives 2020-03-05 14:30:15.
            return new DateTime(datePart.Year, datePart.Month, datePart.Day, timePart.Hour, timePart.Minute, timePart.Second);
        }
        /// <summary>
        /// Take the time part of a date/time and substitute, ignoring the result, the date part of the date/time with another date/time.
        /// </summary>
        /// <param name="timePart">The date/time for the "time part".</param>
        /// <param name="datePart">The date/time for the "date part".</param>
        /// <returns>The new mixed date/time.</returns>
        public static DateTime SubstituteDatePart(this DateTime timePart, DateTime datePart)
        {
            // Same construction as SubstituteTimePart, but here the receiver supplies the time and
            // the argument supplies the date. Both methods give the same result when their
            // arguments are swapped.
            return new DateTime(datePart.Year, datePart.Month, datePart.Day, timePart.Hour, timePart.Minute, timePart.Second);
        }
        /// <summary>
        /// Take the date part of a date/time and substitute, ignoring the result, the time part of the date/time with another date/time.
        /// </summary>
        /// <param name="datePart">The date/time for the "date part".</param>
        /// <param name="timePart">The date/time for the "time part".</param>
        /// <returns>The new mixed date/time.</returns>
        public static DateTime? SubstituteTimePart(this DateTime? datePart, DateTime? timePart)
        {
            // The receiver is the date part, so it goes first. Null handling is left entirely to
            // DateTimeUtil.MergeDateTimeParts.
            return SubstituteDateData(datePart, timePart);
        }
        /// <summary>
        /// Take the time part of a date/time and substitute, ignoring the result, the date part of the date/time with another date/time.
        /// </summary>
        /// <param name="timePart">The date/time for the "time part".</param>
        /// <param name="datePart">The date/time for the "date part".</param>
        /// <returns>The new mixed date/time.</returns>
        public static DateTime? SubstituteDatePart(this DateTime? timePart, DateTime? datePart)
        {
            // The arguments are deliberately reversed because the receiver here is the time part.
            // Passing them in declared order would merge the wrong halves.
            return SubstituteDateData(datePart, timePart);
        }

        /// <summary>
        /// Take the date part of a date/time and substitute, ignoring the result, the time part of the date/time with another date/time.
        /// </summary>
        /// <param name="datePart">The date/time for the "date part".</param>
        /// <param name="timePart">The date/time for the "time part".</param>
        /// <returns>The new mixed date/time.</returns>
        [Obsolete("Use DateTimeUtil.MergeDateTimeParts")]
        public static DateTime? SubstituteDateData(DateTime? datePart, DateTime? timePart)
        {
            // Not an extension method, so it must be called statically. It stays only so existing
            // callers keep compiling.
            return DateTimeUtil.MergeDateTimeParts(datePart, timePart);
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
        [Obsolete("Use DateTimeUtil.TryParseDate")]
        public static bool TryParse(string date, out DateTime parsedDateTime, bool allowFutureDate = false, DateFormat dateFormatSelector = DateFormat.YearMonthDay)
        {
            // Keep these defaults identical to TryParseDate's so both entry points parse the same
            // input the same way.
            return DateTimeUtil.TryParseDate(date, out parsedDateTime, allowFutureDate, dateFormatSelector);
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
        public static bool TryParseDate(this string date, out DateTime parsedDateTime, bool allowFutureDate = false, DateFormat dateFormatSelector = DateFormat.YearMonthDay)
        {
            // Defaults reject future dates and read six- and eight-digit numeric input as
            // YearMonthDay first.
            return DateTimeUtil.TryParseDate(date, out parsedDateTime, allowFutureDate, dateFormatSelector);
        }

        /// <summary>
        /// Try to parse a string into a year.
        /// </summary>
        /// <param name="year">The text year.</param>
        /// <param name="parsedYear">The year (only set when we actually parse).</param>
        /// <param name="allowFutureDate">Whether or not we should allow future years.</param>
        /// <returns>True if the text was succesfully converted.</returns>
        public static bool TryParseYear(this string year, out int parsedYear, bool allowFutureDate = false)
        {
            // Future years are rejected unless allowFutureDate is set.
            return DateTimeUtil.TryParseYear(year, out parsedYear, allowFutureDate);
        }
        /// <summary>
        /// Convert a DateTime into the number of seconds transpired since 1970-01-01 00:00:00 UTC
        /// </summary>
        /// <param name="dt">The <see cref="DateTime"/> to convert</param>
        /// <returns>The seconds since the epoch</returns>
        public static long ToEPOCH(this DateTime dt)
        {
            return DateTimeUtil.ToEPOCH(dt);
        }

        /// <summary>
        /// Convert the number of seconds since the EPOCH (1970-01-01 00:00:00 UTC) into a local <see cref="DateTime"/>
        /// </summary>
        /// <param name="epoch">The seconds since the EPOCH</param>
        /// <returns>A localized <see cref="DateTime"/></returns>
        public static DateTime FromEPOCH(this long epoch)
        {
            return DateTimeUtil.FromEPOCH(epoch);
        }

        /// <summary>
        /// Expression-bodied, so each read fetches a fresh value instead of a cached one.
        /// </summary>
        [Obsolete("Use DateTimeUtil.CurrentEpoch")]
        public static long CurrentEpoch => DateTimeUtil.CurrentEpoch;

        /// <summary>
        /// A comparison for DateTime that allows a margin of less than one millisecond.
        /// </summary>
        /// <param name="self">A date time.</param>
        /// <param name="other">Another date time.</param>
        /// <returns>True if the difference in dates is less than one millisecond.</returns>
        public static bool EqualsToMilliseconds(this DateTime self, DateTime other)
        {
            // Only DateTime receivers bind to this extension. A DateTime? receiver does not
            // convert implicitly and needs the static overload below.
            return DateTimeUtil.EqualsToMilliseconds(self, other);   
        }

        /// <summary>
        /// A comparison for DateTime that allows a margin of less than one millisecond.
        /// </summary>
        /// <param name="self">A date time.</param>
        /// <param name="other">Another date time.</param>
        /// <returns>True if both values are identical, or if both values are not null and the difference in dates is less than one millisecond.</returns>
        public static bool EqualsToMilliseconds(DateTime? self, DateTime? other)
        {
            // No this modifier, so this is called as DateTimeExtension.EqualsToMilliseconds(a, b),
            // not as an extension.
            return DateTimeUtil.EqualsToMilliseconds(self, other);

        }
    }
}
