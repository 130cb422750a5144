/*
 * Plugs Json.NET's JObject, JArray and JValue into ServiceStack.Text by registering raw serialize
 * and parse functions in JsConfig, so these values are written as compact JSON text and read back
 * from it. Init must run before ServiceStack handles these types; SerializationSetup's static
 * constructor calls it. Null values serialize to null, and blank input parses to null.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ServiceStack.Text;

namespace SolmeTor.Core.Serialization
{
    public static class JObjectSerialization
    {
        public static void Init()
        {
            JsConfig<JObject>.RawSerializeFn = SerializeJObject;
            JsConfig<JObject>.RawDeserializeFn = DeSerializeJObject;

            JsConfig<JArray>.RawSerializeFn = SerializeJArray;
            JsConfig<JArray>.RawDeserializeFn = DeSerializeJArray;

            JsConfig<JValue>.RawSerializeFn = SerializeJValue;
            JsConfig<JValue>.RawDeserializeFn = DeSerializeJValue;
        }

        static JObject DeSerializeJObject(string s)
        {
            if (String.IsNullOrWhiteSpace(s))
            {
                return null;
            }
            return JObject.Parse(s);
        }

        static string SerializeJObject(JObject jObject)
        {
            if (jObject == null)
            {
                return null;
            }
            return jObject.ToString(Formatting.None);
        }

        static JArray DeSerializeJArray(string s)
        {
            if (String.IsNullOrWhiteSpace(s))
            {
                return null;
            }
            return JArray.Parse(s);
        }

        static string SerializeJArray(JArray jarr)
        {
            if (jarr == null)
            {
                return null;
            }

            return jarr.ToString(Formatting.None);
        }

        static JValue DeSerializeJValue(string s)
        {
            if (String.IsNullOrWhiteSpace(s))
            {
                return null;
            }
            // The first non-space character, lowercased, decides whether the text might be a
            // number or boolean literal.
            char c = Char.ToLower(s.TrimStart()[0]);

            if (Char.IsDigit(c) ||
                c == 't' ||
                c == 'f' ||
                c == '.')
            {
                try
                {
                    // The text is lowercased so that "TRUE" or "False" parse as booleans. Any
                    // parse error is swallowed, and the text then falls through to the string
                    // path.
                    using (var sr = new StringReader(s.ToLower()))
                    using (var reader = new JsonTextReader(sr))
                    {
                        var value = (JValue)JValue.ReadFrom(reader);
                        // If a second Read returns true, more tokens follow, so "1 2" is rejected
                        // here and becomes the string "1 2".
                        if (!reader.Read()) return value;
                    }
                }
                catch (Exception)
                {
                }
            }
            // Unquoted text is wrapped so that it parses as a JSON string with its original case;
            // for example, abc becomes "abc" and yields the string value abc.
            if (!s.TrimStart().StartsWith("\"") ||
                !s.TrimEnd().EndsWith("\""))
            {
                s = String.Concat("\"", s, "\"");
            }

            using (var sr = new StringReader(s))
            using (var reader = new JsonTextReader(sr))
            {
                return (JValue)JValue.ReadFrom(reader);
            }
        }
        static string SerializeJValue(JValue jValue)
        {
            if (jValue == null)
            {
                return null;
            }
            using (var sw = new StringWriter())
            using (var writer = new JsonTextWriter(sw))
            {
                jValue.WriteTo(writer);
                return sw.ToString();
            }
        }

    }
}
