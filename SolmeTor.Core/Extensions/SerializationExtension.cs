/*
 * Serializes any value to JSON and reads it back with Newtonsoft.Json, translating the local
 * JSONFormat enum into Newtonsoft's Formatting.
 */
using Newtonsoft.Json;

namespace SolmeTor.Core.Extensions
{
    public static class SerializationExtension
    {
        public static string ToJSON<T>(this T obj)
        {
            return obj.ToJSON(JSONFormat.None);
        }

        public static string ToJSON<T>(this T obj, JSONFormat format)
        {
            return JsonConvert.SerializeObject(obj, format.ToFormat());
        }

        public static T FromJSON<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        private static Formatting ToFormat(this JSONFormat format)
        {
            switch (format)
            {
                case JSONFormat.Indented:
                    return Formatting.Indented;
                // Every JSONFormat other than Indented, including None, gives compact output.
                default:
                    return Formatting.None;
            }
        }
    }
}
