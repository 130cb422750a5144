/*
 * Supporting types for the TinyIoC container. One is a lock-guarded dictionary whose values are
 * disposed when they are replaced or when the dictionary itself is disposed; the other is a type
 * scan that tolerates assemblies that fail to load.
 */
namespace TinyIoC
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Security;

    /// <summary>
    /// Every member locks the same object around the inner dictionary, so concurrent readers and
    /// writers never touch it at the same time.
    /// </summary>
    public class SafeDictionary<TKey, TValue> : IDisposable
    {
        private readonly object _Padlock = new object();
        private readonly Dictionary<TKey, TValue> _Dictionary = new Dictionary<TKey, TValue>();

        /// <summary>
        /// The indexer is write-only; reads go through TryGetValue. Replacing a key first disposes
        /// its old value if that value is IDisposable.
        /// </summary>
        public TValue this[TKey key]
        {
            set
            {
                lock (_Padlock)
                {
                    TValue oldValue;
                    if (_Dictionary.TryGetValue(key, out oldValue))
                    {
                        var disposable = oldValue as IDisposable;
                        if (disposable != null) disposable.Dispose();
                    }
                    _Dictionary[key] = value;
                }
            }
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (_Padlock)
            {
                return _Dictionary.TryGetValue(key, out value);
            }
        }

        /// <summary>
        /// Unlike the indexer, Remove and Clear drop values without disposing them.
        /// </summary>
        public bool Remove(TKey key)
        {
            lock (_Padlock)
            {
                return _Dictionary.Remove(key);
            }
        }

        public void Clear()
        {
            lock (_Padlock)
            {
                _Dictionary.Clear();
            }
        }

        public IEnumerable<TKey> Keys
        {
            // Copies the keys while holding the lock, so the caller can iterate over them while
            // other threads change the dictionary.
            get { lock (_Padlock) { return _Dictionary.Keys.ToList(); } }
        }

        public void Dispose()
        {
            lock (_Padlock)
            {
                // Disposes each IDisposable value but leaves the entries in place.
                foreach (var value in _Dictionary.Values.Where(item => item is IDisposable).Select(item => item as IDisposable))
                {
                    value.Dispose();
                }
            }

            GC.SuppressFinalize(this);
        }

    }

    public static class AssemblyExtensions
    {
        /// <summary>
        ///     Get types from assemblies, catching load exceptions
        /// </summary>
        /// <param name="assembly">Assembly to scan</param>
        /// <returns>Types contained in assembly</returns>
        public static Type[] SafeGetTypes(this Assembly assembly)
        {
            // If any of these three exceptions occurs, the whole assembly yields no types,
            // including any that did load.
            try
            {
                return assembly.GetTypes();
            }
            catch (System.IO.FileNotFoundException)
            {
                return new Type[] { };
            }
            catch (NotSupportedException)
            {
                return new Type[] { };
            }
            catch (ReflectionTypeLoadException)
            {
                return new Type[] { };
            }
        }
    }
}
