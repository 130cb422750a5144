using System;
using System.Linq;
using SolmeTor.Core.Models;

namespace SolmeTor.Core.Extensions
{
    /// <summary>
    /// Extension methods for object instances.
    /// </summary>
    public static class ObjectExtension
    {
        /// <summary>
        /// Attempts to cast an object and returns the casted object if successful.
        /// If not successful, the default value is returned,
        /// </summary>
        /// <typeparam name="T">The object is to be cast.</typeparam>
        /// <param name="obj">Object is to be cast.</param>
        /// <param name="defaultValue">The default value is the value used if 
        /// the object cannot be cast in the expected type.</param>
        /// <returns>Casted object.</returns>
        public static T SafeCast<T>(this object obj, T defaultValue = default(T))
        {
            // This is a conversion through Convert.ChangeType rather than a cast, so "42" becomes
            // 42 for int. Any failure, including a non-IConvertible source of another type, yields
            // defaultValue.
            try
            { return (T)Convert.ChangeType(obj, typeof(T)); }
            catch { }
            return defaultValue;
        }

        /// <summary>
        /// Attempts to cast object according the specified type. If successful, returns
        /// true and the output variables, false otherwise.
        /// </summary>
        /// <typeparam name="T">The object is to be cast.</typeparam>
        /// <param name="obj">The object to cast.</param>
        /// <param name="castObject">Variable containing the cast object, or null if unsuccessful.</param>
        /// <returns></returns>
        public static bool TryCast<T>(this object obj, out T castObject)
        {
            try
            {
                // On failure castObject is default(T): null for reference types, 0 or false for
                // value types.
                castObject = (T)Convert.ChangeType(obj, typeof(T));
                return true;
            }
            catch
            {
                castObject = default(T);
                return false;
            }
        }

        /// <summary>
        /// Deep merges the original object with the new data.
        /// </summary>
        /// <typeparam name="T">The type of the object.</typeparam>
        /// <param name="obj">The obj.</param>
        /// <param name="updateData">The update data.</param>
        /// <returns></returns>
        public static T OverMergeWith<T>(this T obj, T updateData) where T: class, new()
        {
            // Delegates to ObjectUtils with every merge option set.
            return ObjectUtils.MergeObjects<T>(obj, updateData, ObjectUtils.MergeOptionFlag.All);
        }
    }
}
