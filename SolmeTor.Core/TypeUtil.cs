using System;
using System.Linq;
using SolmeTor.Core.Extensions;

namespace Core;

public static class TypeUtil
{
    private static readonly Internal _Internal = new();
    
    /// <summary>
    /// Gives default(T) for a runtime type: null for reference types, a boxed zeroed value for
    /// value types.
    /// </summary>
    public static object? GetDefault(Type t)
    {
        return  _Internal.GetDefault(t);
    }

    public static Type? FindTopImplementingType(Type type, Type interfaceType, string methodName)
    {
        if (!interfaceType.IsInterface)
        {
            throw new ArgumentException("Specified interfaceType is not an interface");
        }
        if (!type.DoesInheritFrom(interfaceType))
        {
            throw new ArgumentException("The specified type does not implement the specified interface");
        }

        // These are the interfaces this type lists itself, minus those its base already
        // implements. If the interface is first introduced here, this type is the answer.
        var interfaces = type.GetInterfaces().Except(type.BaseType?.GetInterfaces() ?? Type.EmptyTypes);
        if (interfaces.Contains(interfaceType))
        {
            return type;
        }
        // Otherwise the interface map names the method that implements methodName, and its
        // declaring type may be a base class. An interface with no method of that name gives null.
        var map = type.GetInterfaceMap(interfaceType);
        var method = map.TargetMethods.FirstOrDefault(a => a.Name == methodName);

        if (method is null)
        {
            return null;
        }

        return method.DeclaringType;
    }
    
    /// <summary>
    /// Determines from two types which type is the more extended (inherits from the other).
    /// </summary>
    /// <param name="a">Some <see cref="Type"/>.</param>
    /// <param name="b">Another <see cref="Type"/>.</param>
    /// <returns>The <see cref="Type"/> that inherits from the other.</returns>
    /// <exception cref="ArgumentNullException">When either argument is null.</exception>
    /// <exception cref="ArgumentException">When both types are unrelated / do not inherit from one another at all.</exception>
    public static Type? ExtendedType(Type a, Type b)
    {
        if (a is null)
        {
            throw new ArgumentNullException(nameof(a));
        }
        if (b is null)
        {
            throw new ArgumentNullException(nameof(b));
        }

        if (a.DoesInheritFrom(b))
        {
            return a;
        }
        if (b.DoesInheritFrom(a))
        {
            return b;
        }
        throw new ArgumentException("Types are unrelated");
    }

    /// <summary>
    ///  Given a sequnece of Type's, determine the top-most / extended Type.
    /// </summary>
    /// <param name="types">Sequences of Types</param>
    /// <returns>The type that is hirarchically at the top of the set (furthest derived class)</returns>
    /// <exception cref="ArgumentNullException"></exception>
    public static Type? TopMostType(System.Collections.Generic.IEnumerable<Type> types)
    {
        if (types is null)
        {
            throw new ArgumentNullException(nameof(types));
        }

        // Folds the types pairwise, so the first unrelated pair throws ArgumentException. An empty
        // sequence gives null. Example: [object, string] gives string.
        Type? t = null;
        foreach (var type in types)
        {
            t = t is not null ? ExtendedType(t, type) : type;
        }
        return t;

    }

    private class Internal
    {
        public object? GetDefault(Type t)
        {
            // default(T) needs a compile-time type, so the generic method is closed over t through
            // reflection. nameof keeps the lookup in step with the method's name.
            return GetType().GetMethod(nameof(GetDefaultGeneric))!.MakeGenericMethod(t).Invoke(this, null);
        }

        public T? GetDefaultGeneric<T>()
        {
            return default(T);
        }
    }

}
