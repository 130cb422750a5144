using System;
using System.Collections.Generic;
using System.Linq;
using Core;

namespace SolmeTor.Core.Extensions
{
    /// <summary>
    /// Extension methods for Types.
    /// </summary>
    public static class TypeExtension
    {

        /// <summary>
        /// Returns the default value (null for reference types, 
        /// 0 for numeric value types, false for boolean value types).
        /// </summary>
        /// <param name="t">The System.Type for which to get the default value.</param>
        /// <returns>The default value for the system type.</returns>
        /// <remarks>Attention: if the type is a non-nullable-struct,
        /// this method returns an instance of that type with all members set to
        /// their respective default values.</remarks>
        public static object GetDefault(this Type t)
        {
            return TypeUtil.GetDefault(t);
        }

        /// <summary>
        /// A null type returns null before TypeUtil is reached. TInterface supplies the interface
        /// to search for.
        /// </summary>
        public static Type FindTopImplementingType<TInterface>(this Type type, string methodName)
        {
            if (type == null) return null;
            return TypeUtil.FindTopImplementingType(type, typeof(TInterface), methodName);
        }

        /// <summary>
        /// Returns true if this type inherits from the specified type or is the same as the specified type.
        /// </summary>
        /// <example>
        /// typeof(DateTime).DoesInheritFrom(typeof(object)); // returns true
        /// typeof(DateTime).DoesInheritFrom(typeof(string)); // returns false
        /// typeof(DateTime).DoesInheritFrom(typeof(DateTime)); // returns true
        /// </example>
        /// <param name="type">Type.</param>
        /// <param name="baseType">The type this type could inherit from.</param>
        /// <returns>True/false.</returns>
        /// <exception cref="System.ArgumentNullException">On baseType parameter is null.</exception>
        public static bool DoesInheritFrom(this Type type, Type baseType)
        {
            if (type == null) return false;
            if (baseType == null) throw new ArgumentNullException("baseType");
            // IsAssignableFrom also covers implemented interfaces, so typeof(List<int>) inherits
            // from typeof(IList). A null type gives false, but a null baseType throws.
            if (type == baseType) return true;
            return baseType.IsAssignableFrom(type);
        }

        /// <summary>
        /// Returns true if this object's type inherits from the specified generic type.
        /// </summary>
        /// <param name="obj">Object of interest.</param>
        /// <param name="baseType">Type that this object should inherit.</param>
        /// <returns>True/false.</returns>
        public static bool DoesInheritFrom(this object obj, Type baseType)
        {
            if (obj == null) return false;
            // Unlike the Type overload, baseType is not checked, so a null baseType with a
            // non-null obj throws NullReferenceException.
            return baseType.IsAssignableFrom(obj.GetType());
        }

        /// <summary>
        /// Returns the top most type in the Enumerable or null.
        /// </summary>
        /// <param name="types">Enumerable instance.</param>
        /// <returns>Top most type.</returns>
        public static Type TopMostType(this IEnumerable<Type> types)
        {
            if (types == null) return null;
            return TypeUtil.TopMostType(types);
        }

        /// <summary>
        /// Orders the enumeration houses a type object by the top most type and then all down the vine.
        /// </summary>
        /// <param name="types">Original enumeration.</param>
        /// <returns>Ordered by the top most type</returns>
        public static IEnumerable<Type> OrderByTopMostType(this IEnumerable<Type> types)
        {
            // OrderBy is deferred, so the comparer runs only when the result is enumerated.
            return types.OrderBy(a => a, _TopMostTypeComparer);
        }

        /// <summary>
        /// Internal object to compare types to each other.
        /// </summary>
        internal static readonly IComparer<Type> _TopMostTypeComparer = new TopMostTypeComparer();
        /// <summary>
        /// Never returns 0 for distinct types. x sorts first only when TypeUtil.ExtendedType(x, y)
        /// returns x; otherwise y does.
        /// </summary>
        private class TopMostTypeComparer : IComparer<Type>
        {
            public int Compare(Type x, Type y)
            {
                // Check for object Equality
                if (x == y) return 0;

                //Figure out which is the top most type.
                if (TypeUtil.ExtendedType(x, y) != x) return 1;
                return -1;
            }
        }
    }
}
