/*
 * Sets or clears enum bit flags in place through a ref parameter. Both operands are boxed and then
 * unboxed as Int32, so T must be an int-backed enum or int, or the call throws ArgumentException.
 */
using System;
using System.Linq;

namespace SolmeTor.Core.Helpers
{
    public static class FlagUtil
    {
        public static void AddFlag<T>(ref T value, T flag)
        {
            // The assignment happens only after the cast succeeds, so on failure value keeps its
            // old contents.
            try
            {
                // Example: value 5 (0b101) with flag 2 (0b010) becomes 7.
                value = (T)(Object)(((Int32)(Object)value | (Int32)(Object)flag));
            }
            catch (Exception ex)
            {
                throw new ArgumentException(String.Format("Could not append value from enumerated type '{0}'.",
                    typeof(T).Name), ex);
            }
        }

        public static void RemoveFlag<T>(ref T value, T flag)
        {
            try
            {
                // Example: value 7 with flag 4 becomes 3.
                value = (T)(Object)(((Int32)(Object)value & ~(Int32)(Object)flag));
            }
            catch (Exception ex)
            {
                throw new ArgumentException(String.Format("Could not remove value from enumerated type '{0}'.",
                    typeof(T).Name), ex);
            }
        }
    }
}
