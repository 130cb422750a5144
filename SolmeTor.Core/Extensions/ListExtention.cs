using System.Collections.Generic;

namespace SolmeTor.Core.Extensions
{
    /// <summary>
    /// Extension methods for List.
    /// </summary>
    public static class ListExtention
    {
        /// <summary>
        /// Copies the specified list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list">The list.</param>
        /// <returns></returns>
        public static List<T> Copy<T>(this List<T> list)
        {
            // Shallow copy: a new list holding the same element references. A null list throws
            // ArgumentNullException.
            return new List<T>(list);
        }
    }
}
