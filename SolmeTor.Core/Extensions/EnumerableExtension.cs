using System;
using System.Collections.Generic;

namespace SolmeTor.Core.Extensions
{
    /// <summary>
    /// Extension methods for sequences.
    /// </summary>
    public static class EnumerableExtension
    {
        /// <summary>
        /// Splits the sequence at the items that match the separator predicate.
        /// </summary>
        /// <returns>The runs of items between the separators, without the separators.</returns>
        public static IEnumerable<IEnumerable<T>> Split<T>(this IEnumerable<T> source, Func<T, bool> isSeparator)
        {
            // Separators never appear in the output. With 0 as separator, [1,0,2,0] gives [1],
            // [2], [].
            var run = new List<T>();
            foreach (var item in source)
            {
                if (isSeparator(item))
                {
                    // Adjacent separators yield an empty run.
                    yield return run;
                    run = new List<T>();
                }
                else
                {
                    run.Add(item);
                }
            }
            // Always yields a final run, so an empty source gives one empty run.
            yield return run;
        }
    }
}
