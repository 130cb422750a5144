/*
 * Checks DateTimeUtil and its extension-method forms: parsing dates from text or plain digits in
 * year-month-day or month-day-year order, expanding two-digit years with an optional allowance for
 * future dates, converting to and from Unix epoch seconds, combining the date of one value with
 * the time of another, comparing to the millisecond, and taking the minimum or maximum while
 * skipping nulls. One test changes the TZ environment variable and restores it afterwards.
 */
using System;
using SolmeTor.Core.Enums;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Helpers;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class DateTests
    {
        /// <summary>
        /// Each input must give April 3, 2013. "130403" is expected to give that date even with
        /// MonthDayYear, where 13 cannot be a month.
        /// </summary>
        [Theory]
        [InlineData("2013-04-03", DateFormat.YearMonthDay)]
        [InlineData("130403", DateFormat.YearMonthDay)]
        [InlineData("040313", DateFormat.MonthDayYear)]
        [InlineData("130403", DateFormat.MonthDayYear)]
        [InlineData("20130403", DateFormat.YearMonthDay)]
        [InlineData("04032013", DateFormat.MonthDayYear)]
        public void TryParseDateReadsTextAndDigitsInEitherFormat(string text, DateFormat format)
        {
            DateTime date;
            // The third argument is false, so a parsed date in the future is not allowed to stay
            // in the future.
            Assert.True(DateTimeUtil.TryParseDate(text, out date, false, format));
            Assert.Equal(new DateTime(2013, 4, 3), date);
        }

        [Fact]
        public void TryParseDateMovesSixDigitFutureDatesBackACenturyUnlessAllowed()
        {
            DateTime date;
            // With the default, "991231" becomes 1999 because 2099 lies in the future. Passing
            // true allows 2099.
            Assert.True(DateTimeUtil.TryParseDate("991231", out date));
            Assert.Equal(new DateTime(1999, 12, 31), date);

            Assert.True(DateTimeUtil.TryParseDate("991231", out date, true));
            Assert.Equal(new DateTime(2099, 12, 31), date);
        }

        /// <summary>
        /// Refused inputs: null, whitespace, five digits, "139999" (no valid month and day in
        /// either order), eight nines, and words. The out value must stay default(DateTime).
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData(" ")]
        [InlineData("12345")]
        [InlineData("139999")]
        [InlineData("99999999")]
        [InlineData("not a date")]
        public void TryParseDateRefusesOtherText(string text)
        {
            DateTime date;
            Assert.False(DateTimeUtil.TryParseDate(text, out date));
            Assert.Equal(default(DateTime), date);
        }

        /// <summary>
        /// Two-digit years are expanded ("13" gives 2013, "99" gives 1999 unless future years are
        /// allowed). Four-digit years stay as written, and "2999" is accepted only when allowFuture
        /// is true.
        /// </summary>
        [Theory]
        [InlineData("13", false, 2013)]
        [InlineData("99", false, 1999)]
        [InlineData("99", true, 2099)]
        [InlineData("2013", false, 2013)]
        [InlineData("2999", true, 2999)]
        public void TryParseYearExpandsTwoDigitYears(string text, bool allowFuture, int expected)
        {
            int year;
            Assert.True(DateTimeUtil.TryParseYear(text, out year, allowFuture));
            Assert.Equal(expected, year);
        }

        /// <summary>
        /// Three digits, non-digits, and a future four-digit year without allowFuture are all
        /// refused.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("123")]
        [InlineData("ab")]
        [InlineData("20ab")]
        [InlineData("2999")]
        public void TryParseYearRefusesOtherText(string text)
        {
            int year;
            Assert.False(DateTimeUtil.TryParseYear(text, out year));
        }

        [Fact]
        public void EpochGoesBothWays()
        {
            // One day plus ten seconds after the epoch: 86400 + 10 = 86410 seconds.
            var utc = new DateTime(1970, 1, 2, 0, 0, 10, DateTimeKind.Utc);
            Assert.Equal(86410, DateTimeUtil.ToEPOCH(utc));
            // FromEPOCH is compared only after ToUniversalTime, so it may return local time.
            Assert.Equal(utc, DateTimeUtil.FromEPOCH(86410).ToUniversalTime());
            Assert.Equal(utc, 86410L.FromEPOCH().ToUniversalTime());
            Assert.Equal(86410, utc.ToEPOCH());
            // A range of ±1 allows for the two clock readings falling on either side of a second
            // boundary.
            Assert.InRange(DateTimeUtil.CurrentEpoch - DateTime.UtcNow.ToEPOCH(), -1, 1);

            // A summer date in a zone with daylight-saving time.
            var zone = Environment.GetEnvironmentVariable("TZ");
            // ClearCachedData makes TimeZoneInfo read the changed TZ. The finally block restores
            // both, so later tests see the original zone.
            Environment.SetEnvironmentVariable("TZ", "America/New_York");
            TimeZoneInfo.ClearCachedData();
            try
            {
                // 1593561600 is midnight UTC on July 1, 2020, when New York is on daylight time.
                // The local value must still convert back to the same UTC instant.
                Assert.Equal(new DateTime(2020, 7, 1, 0, 0, 0, DateTimeKind.Utc), DateTimeUtil.FromEPOCH(1593561600).ToUniversalTime());
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void MergeDateTimePartsTakesTheDateOfOneAndTheTimeOfTheOther()
        {
            var date = new DateTime(2013, 4, 3, 1, 2, 3);
            var time = new DateTime(2000, 1, 1, 14, 15, 16);
            var merged = new DateTime(2013, 4, 3, 14, 15, 16);

            Assert.Equal(merged, DateTimeUtil.MergeDateTimeParts(date, time));
            Assert.Equal(merged, DateTimeUtil.MergeDateTimeParts((DateTime?)date, time));
            // With no time, the result is midnight on the given date. With no date, the time lands
            // on January 1 of year 1. With neither, the result is null.
            Assert.Equal(new DateTime(2013, 4, 3), DateTimeUtil.MergeDateTimeParts((DateTime?)date, null));
            Assert.Equal(new DateTime(1, 1, 1, 14, 15, 16), DateTimeUtil.MergeDateTimeParts(null, (DateTime?)time));
            Assert.Null(DateTimeUtil.MergeDateTimeParts(null, (DateTime?)null));

            Assert.Equal(merged, date.SubstituteTimePart(time));
            Assert.Equal(merged, time.SubstituteDatePart(date));
            Assert.Equal(merged, ((DateTime?)date).SubstituteTimePart(time));
            Assert.Equal(merged, ((DateTime?)time).SubstituteDatePart(date));
        }

        [Fact]
        public void EqualsToMillisecondsAllowsLessThanOneMillisecond()
        {
            var a = new DateTime(2013, 4, 3, 1, 2, 3);
            // 9999 ticks is 0.9999 ms, so the values count as equal. A full millisecond apart does
            // not.
            Assert.True(DateTimeUtil.EqualsToMilliseconds(a, a.AddTicks(9999)));
            Assert.False(DateTimeUtil.EqualsToMilliseconds(a, a.AddMilliseconds(1)));
            Assert.True(a.EqualsToMilliseconds(a.AddTicks(-9999)));
            // Two nulls are equal, and a null against a value is not.
            Assert.True(DateTimeUtil.EqualsToMilliseconds((DateTime?)null, null));
            Assert.False(DateTimeExtension.EqualsToMilliseconds(a, (DateTime?)null));
        }

        [Fact]
        public void MinAndMaxSkipNull()
        {
            var a = new DateTime(2013, 4, 3);
            var b = a.AddDays(1);
            Assert.Equal(b, DateTimeUtil.Max(a, b));
            Assert.Equal(a, DateTimeUtil.Min(b, a));
            // A null argument is ignored, so the other value is returned.
            Assert.Equal(a, DateTimeUtil.Max(null, (DateTime?)a));
            Assert.Equal(a, DateTimeUtil.Min((DateTime?)a, null));
            Assert.Equal(b, DateTimeUtil.Max((DateTime?)a, b));
        }

        [Fact]
        public void ExtensionFormsHandOnToDateTimeUtil()
        {
            DateTime date;
            int year;
            Assert.True("040313".TryParseDate(out date, false, DateFormat.MonthDayYear));
            Assert.Equal(new DateTime(2013, 4, 3), date);
            Assert.True("13".TryParseYear(out year));
            Assert.Equal(2013, year);
        }
    }
}
