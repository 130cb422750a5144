/*
 * Copies part of an array into a new array, either from an index to the end or for a given length,
 * and looks up an item's index, using System.Array.
 */
using System;

namespace SolmeTor.Core.Extensions
{
    public static class ArrayExtension
    {
        public static T[] SubArray<T>(this T[] array, int startIndex)
        {
            // Example: a length-5 array with startIndex 2 copies 3 elements.
            return array.SubArray(startIndex, array.Length - startIndex);
        }

        public static T[] SubArray<T>(this T[] array, int startIndex, int length)
        {
            T[] result = new T[length];
            Array.Copy(array, startIndex, result, 0, length);
            return result;
        }

        public static int IndexOf<T>(this T[] array, T item)
        {
            return Array.IndexOf(array, item);
        }
    }
}
