using System;

namespace SolmeTor.Core.Extensions
{
    /// <summary>
    /// Extension methods for numbers.
    /// </summary>
    public static class NumbersExtension
    {
        /// <summary>
        /// Returns a new double in the specified range by "rolling over" as many times as it takes.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static double WrapRange(this double value, double start, double end)
        {
            // The result lies in [start, end): start is kept, end wraps to start.
            double range = end - start;
            var valueWithoutStart = value - start;
            // Uses floor, not %, so negatives wrap upward: 370 in [0,360) gives 10, and -30 gives
            // 330.
            return valueWithoutStart - (Math.Floor(valueWithoutStart / range) * range) + start;
        }

        /// <summary>
        /// Returns a new int in the specified range by "rolling over" as many times as it takes.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static int WrapRange(this int value, int start, int end)
        {
            // The double result is truncated back to int, e.g. -1 in [0,12) gives 11.
            return (int)WrapRange((double)value, start, end);
        }
    }
}
