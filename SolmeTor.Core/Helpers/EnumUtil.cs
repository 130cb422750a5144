using System.Collections.Generic;
using System.Linq;

namespace SolmeTor.Core.Helpers
{
    public static class EnumUtil
    {
        /// <summary>
        /// Get All value of an enum.
        /// </summary>
        public static IEnumerable<T> GetValues<T>() where T : struct
        {
            // Throws ArgumentException when T is a struct but not an enum.
            var values = System.Enum.GetValues(typeof(T));
            return values.OfType<T>();
        }
    }
}
