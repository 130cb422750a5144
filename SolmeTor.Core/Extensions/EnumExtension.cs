/*
 * Combines or clears enum bit flags by boxing both operands, unboxing them as int, applying OR or
 * AND-NOT, and boxing the result back to T.
 */
using System;
using System.Linq;

namespace SolmeTor.Core.Extensions
{
    /// <summary>
    /// Extension methods for Enum.
    /// </summary>
    public static class EnumExtension
    {
        public static T AddFlag<T>(this Enum value, T flag)
        {
            try
            {
                // Unboxing to int works only for int-backed enums or ints; any other type throws
                // InvalidCastException, which is rewrapped as ArgumentException naming T.
                return (T)(object)(((int)(object)value | (int)(object)flag));
            }
            catch (Exception ex)
            {
                throw new ArgumentException(String.Format("Could not append flag from enumerated value '{0}'.", typeof(T).Name), ex);
            }
        }

        public static T RemoveFlag<T>(this Enum value, T flag)
        {
            try
            {
                // Example: value 7 (0b111) with flag 2 (0b010) gives 5 (0b101); clearing a bit
                // that is not set leaves the value unchanged.
                return (T)(object)(((int)(object)value & ~(int)(object)flag));
            }
            catch (Exception ex)
            {
                throw new ArgumentException(String.Format("Could not remove flag from enumerated value '{0}'.", typeof(T).Name), ex);
            }
        }
    }
}
