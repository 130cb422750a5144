using System.Collections.Generic;

namespace SolmeTor.Core.Extensions
{
    /// <summary>
    /// Extension methods for dictionaries.
    /// </summary>
    public static class DictionaryExtension
    {
        /// <summary>
        /// Gets the value of the key, or the default value when the key is absent.
        /// </summary>
        public static TValue Get<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue value;
            // An absent key and a key stored with the default value both give default, e.g. null
            // or 0.
            return dictionary.TryGetValue(key, out value) ? value : default(TValue);
        }

        /// <summary>
        /// Sets the value of the key, adding the key when it is absent.
        /// </summary>
        public static void Set<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            // Overwrites any existing value instead of throwing as Add would.
            dictionary[key] = value;
        }
    }
}
