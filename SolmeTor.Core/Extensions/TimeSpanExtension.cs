using System;

namespace SolmeTor.Core.Extensions
{
    /// <summary>
    /// Extension methods for timespans.
    /// </summary>
    public static class TimeSpanExtension
    {
        public static int Years(this TimeSpan timespan)
        {
            // Whole days over 365.2425, floored: 730 days gives 1.
            return (int)Math.Floor(timespan.Days / 365.2425);
        }
    }
}
