using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Newtonsoft.Json.Linq;

namespace SolmeTor.Core.Models
{
    public static class ObjectUtils
    {
        #region Merge Object

        /// <summary>
        /// Caches the DataMember property list per type. Entries are added on first use and never
        /// removed.
        /// </summary>
        private static readonly Dictionary<Type, List<PropertyInfo>> _MergeMap = new Dictionary<Type, List<PropertyInfo>>();

        /// <summary>
        /// Cloning maps DeepClone to DecoupleSourceRefs only; neither clone mode sets DeepMerge or
        /// PreserveDestination.
        /// </summary>
        private const MergeOptionFlag _DeepCloneOptions = MergeOptionFlag.DecoupleSourceRefs;
        private const MergeOptionFlag _ShallowCloneOptions = MergeOptionFlag.None;

        #endregion Merge Object

        #region Object To Byte Array and Vice-Versa

        /// <summary>
        /// Converts an object to a byte array
        /// </summary>
        /// <param name="obj">The object to convert</param>
        /// <returns>Byte array if successful, otherwise null</returns>
        public static byte[] ObjectToByteArray(object obj)
        {
            // A null input gives a null result, so ObjectToString(null) throws in
            // Convert.ToBase64String.
            if (obj == null)
            {
                return null;
            }

            // Every object in the graph must be [Serializable]. Otherwise Serialize throws, and
            // here that exception reaches the caller.
            var bf = new BinaryFormatter();
            var ms = new MemoryStream();
            byte[] array = null;
            try
            {
                bf.Serialize(ms, obj);
                array = ms.ToArray();
            }
            finally
            {
                ms.Dispose();
            }

            return array;
        }

        /// <summary>
        /// Converts an object into base64 string
        /// </summary>
        /// <param name="obj">object to convert</param>
        /// <returns>Object serialized into string</returns>
        public static string ObjectToString(object obj)
        {
            byte[] array = ObjectToByteArray(obj);

            return Convert.ToBase64String(array);
        }

        /// <summary>
        /// Converts a byte array into it's object representation
        /// </summary>
        /// <param name="arrBytes">Byte array</param>
        /// <returns>Object if successful, otherwise null</returns>
        public static object ByteArrayToObject(byte[] arrBytes)
        {
            var memStream = new MemoryStream();
            object obj = null;
            // Any failure, including a null array or an unreadable payload, returns null instead
            // of throwing.
            try
            {
                var binForm = new BinaryFormatter();
                memStream.Write(arrBytes, 0, arrBytes.Length);
                // Write leaves the position at the end of the stream, so it must be rewound before
                // Deserialize can read anything.
                memStream.Seek(0, SeekOrigin.Begin);
                obj = binForm.Deserialize(memStream);
            }
            catch
            {
                obj = null;
            }
            finally
            {
                memStream.Dispose();
            }


            return obj;
        }

        /// <summary>
        /// Converts a string to it's object representation
        /// </summary>
        /// <param name="obj">string to convert</param>
        /// <returns>Deserialized string into an object</returns>
        public static object StringToObject(string obj)
        {
            //Convert string to array
            byte[] arrBytes = Convert.FromBase64String(obj);

            //Get Object from array
            return ByteArrayToObject(arrBytes);
        }

        #endregion

        #region Cloning/Merging
        /// <summary>
        /// Merges the properties of two objects using the properties of destination priortizing source if they exist
        /// </summary>
        /// <typeparam name="T">Object type to return</typeparam>
        /// <param name="destination">Object to merge into</param>
        /// <param name="source">Object with properties to merge into destination</param>
        /// <param name="optionFlags">Merge Options</param>
        /// <returns>Object of type T with a mix of properties between source and destination</returns>
        public static T MergeObjects<T>(T destination, T source, MergeOptionFlag optionFlags = MergeOptionFlag.None) where T : class, new()
        {
            // Merging works on DataMember properties of a shared base type, and object has none.
            if (typeof(T) == typeof(object))
            {
                throw new ArgumentException("T cannot be type: object");
            }

            if (destination == default(T))
            {
                throw new ArgumentNullException("destination");
            }

            if (source == default(T))
            {
                throw new ArgumentNullException("source");
            }

            // Check the result, not destination: with PreserveDestination, or when a collection is
            // rebuilt, a new instance is returned.
            return Merge(destination, source, optionFlags) as T;
        }

        private static object Merge(object destination, object source, MergeOptionFlag optionFlags)
        {
            // Cases:
            //  destination is null, source is null => return null
            //  destination is null, source not null => return source (cloned when decoupling)
            //  destination not null, source is null => return destination
            //  destination not null, source not null => merge and return

            if (destination == null)
            {
                if (source == null)
                {
                    return null;
                }

                if (!optionFlags.HasFlag(MergeOptionFlag.DecoupleSourceRefs))
                {
                    return source;
                }

                return _CloneObject(source, CloneOptionFlag.DeepClone);
            }

            // This clone runs before the null-source check, so even a null source returns a copy
            // rather than destination itself.
            if (optionFlags.HasFlag(MergeOptionFlag.PreserveDestination))
            {
                destination = _CloneObject(destination, CloneOptionFlag.DeepClone);
            }

            if (source == null)
            {
                return destination;
            }

            if (IsCollectionType(destination.GetType()))
            {
                // Unless source refs are decoupled, collections that are not IList are replaced by
                // the source reference as a whole.
                if (!optionFlags.HasFlag(MergeOptionFlag.DecoupleSourceRefs) && !(destination is IList))
                {
                    return source;
                }

                var sourceCollection = source as IEnumerable;
                if (sourceCollection == null)
                {
                    return optionFlags.HasFlag(MergeOptionFlag.PreserveDestination)
                        ? Activator.CreateInstance(destination.GetType())
                        : destination;
                }

                // The list is rebuilt as a new instance of destination's type containing only
                // source items; destination items are dropped. The type needs a public
                // parameterless constructor.
                if (destination is IList)
                {
                    var list = (IList)Activator.CreateInstance(destination.GetType());

                    foreach (var item in sourceCollection)
                    {
                        list.Add(optionFlags.HasFlag(MergeOptionFlag.DecoupleSourceRefs) ? _CloneObject(item, CloneOptionFlag.DeepClone) : item);
                    }

                    return list;
                }
                else
                {
                    // Other collections, such as dictionaries, are copied through a Json.NET
                    // round-trip, so they must be convertible to and from JSON.
                    return JToken.FromObject(source).DeepClone().ToObject(destination.GetType());
                }
            }
            else
            {
                // Only properties of the most derived shared class are merged. For example,
                // merging a Thing into an ImageMetadata copies Thing's properties only.
                Type type = GetCommonType(destination.GetType(), source.GetType());

                if (type == default(Type) || type == typeof(object))
                {
                    throw new Exception("Cannot merge types: " + destination.GetType() + " and " + source.GetType());
                }

                var props = GetProperties(type);

                foreach (var prop in props)
                {
                    var val = prop.GetValue(source, null);
                    // A null source value never overwrites destination. Value types always
                    // overwrite, even with 0 or false.
                    if (val == null)
                    {
                        continue;
                    }

                    if (IsMergeableType(prop.PropertyType))
                    {
                        // class - with relevant flags, do nothing, deep copy, or deep merge

                        if (optionFlags.HasFlag(MergeOptionFlag.DeepMerge))
                        {
                            // If the destination property is null, Merge returns the source value,
                            // or a clone of it when decoupling.
                            val = Merge(prop.GetValue(destination, null), val, optionFlags);
                        }
                        else if (optionFlags.HasFlag(MergeOptionFlag.DecoupleSourceRefs))
                        {
                            val = _CloneObject(val, CloneOptionFlag.DeepClone);
                        }
                    }
                    else if (IsCollectionType(prop.PropertyType))
                    {
                        // collection - with relevant flags, do nothing or deep copy
                        if (optionFlags.HasFlag(MergeOptionFlag.DecoupleSourceRefs))
                        {
                            val = _CloneObject(val, CloneOptionFlag.DeepClone);
                        }
                    }
                    
                    // This can set non-public properties, because GetProperties includes NonPublic
                    // members.
                    prop.SetValue(destination, val, null);
                }
                return destination;
            }
        }
        #endregion Cloning/Merging

        #region Cloning

        /// <summary>
        /// Performs a deep or shallow clone of an object
        /// </summary>
        /// <typeparam name="T">Type of object to clone</typeparam>
        /// <param name="obj">Object to clone</param>
        /// <param name="optionFlags">Clone options</param>
        /// <returns>Cloned object</returns>
        public static T CloneObject<T>(T obj, CloneOptionFlag optionFlags = CloneOptionFlag.None) where T : class, new()
        {
            if (obj == default(T))
            {
                throw new ArgumentNullException("obj");
            }

            // The copy is a plain T, so properties declared only on a derived runtime type of obj
            // are lost.
            T copy = new T();

            return Merge(copy, obj, optionFlags.HasFlag(CloneOptionFlag.DeepClone) ? _DeepCloneOptions : _ShallowCloneOptions) as T;
        }

        private static object _CloneObject(object obj, CloneOptionFlag optionFlags)
        {
            // Strings and value types are returned as they are. Any other type needs a public
            // parameterless constructor.
            if (obj == null || obj is string || obj.GetType().IsValueType)
            {
                return obj;
            }

            object copy = Activator.CreateInstance(obj.GetType());

            return Merge(copy, obj, optionFlags.HasFlag(CloneOptionFlag.DeepClone) ? _DeepCloneOptions : _ShallowCloneOptions);
        }
        #endregion Cloning

        #region Internal/Utils

        /// <summary>
        /// Returns the first class in a's base chain that also appears in b's chain. Interfaces are
        /// never considered, and the result is null when none is found.
        /// </summary>
        private static Type GetCommonType(Type a, Type b)
        {
            if (b == null)
            {
                return null;
            }

            while (a != null)
            {
                for (var type = b; type != null; type = type.BaseType)
                {
                    if (a == type)
                        return a;
                }

                a = a.BaseType;
            }

            return null;
        }

        /// <summary>
        /// Mergeable means a class that is not a string and not a non-generic ICollection; these
        /// are handled property by property.
        /// </summary>
        private static bool IsMergeableType(Type type)
        {
            if (type == typeof(string) || IsCollectionType(type))
                return false;
            if (type.IsEnum || type.IsInterface || type.IsValueType)
                return false;
            return true;
        }

        private static bool IsCollectionType(Type type)
        {
            // Only non-generic ICollection counts, so a type such as HashSet<T> that implements
            // only ICollection<T> is treated as a class.
            return typeof(ICollection).IsAssignableFrom(type);
        }

        private static IEnumerable<PropertyInfo> GetProperties(Type t)
        {
            if (t == typeof(object))
            {
                return Enumerable.Empty<PropertyInfo>();
            }

            List<PropertyInfo> properties;
            if (_MergeMap.ContainsKey(t))
            {
                properties = _MergeMap[t];
            }
            else
            {
                // Only readable and writable properties marked [DataMember] take part. For
                // example, GeoVector.BearingDescription is never copied.
                properties = t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(a => a.CanRead && a.CanWrite && a.GetCustomAttributes(typeof(DataMemberAttribute), true).Any())
                        .Concat(GetProperties(t.BaseType)).ToList();

                _MergeMap.Add(t, properties);
            }

            return properties;
        }
        #endregion Internal/Utils

        #region MergeOptionFlag

        /// <summary>
        /// All uses Int32.MaxValue, so it also sets any flag added later.
        /// </summary>
        [Flags]
        public enum MergeOptionFlag
        {
            /// <summary>
            /// No flags set, defaults to shallow merge (overriding destination values with source values). 
            /// Each of the other merge flags satisfy this definition: shallow merge (overriding destination values with source values).
            /// </summary>
            None = 0,

            /// <summary>
            /// Flags a merge to preserve any values in the destination object by cloning the object before merge begins
            /// This removes the need for a secondary clone to be performed by the caller
            /// </summary>
            PreserveDestination = 1 << 0,

            /// <summary>
            /// Flags a deep merge to be performed on any collections or class properties within the merge objects, 
            /// if the destination does not already implement full cloning (deep cloning) of itself
            /// <para>Example: deep copy on a List<t> first clones the list then overrides the related list/class properties.
            ///          Shallow copy on a List<t> simply overrides the destination list property with the source list property 
            ///          (no cloning to the destination property)
            /// </para>
            /// </para></summary>
            DeepMerge = 1 << 1,

            /// <summary>
            /// Flags a merge to force complete decoupling of the source object's property references - any collection, class, 
            /// or object property set to be deep copies
            /// </summary>
            DecoupleSourceRefs = 1 << 2,

            /// <summary>
            /// All merge options are set
            /// </summary>
            All = Int32.MaxValue
        }
        #endregion MergeOptionFlag

        #region CloneOptionFlag

        [Flags]
        public enum CloneOptionFlag
        {
            /// <summary>
            /// Shallow clone, the clone shares the property references of the original object
            /// </summary>
            None = 0,

            /// <summary>
            /// Deep clone, the property references of the original object are decoupled (<see cref="MergeOptionFlag.DecoupleSourceRefs"/>)
            /// </summary>
            DeepClone = 1 << 0,
        }
        #endregion CloneOptionFlag
    }
    
}
