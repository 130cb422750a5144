/*
 * Two-way conversion between an object and a Json.NET JObject.
 */
using Newtonsoft.Json.Linq;

namespace SolmeTor.Core
{
    public interface IJSONSerializable
    {
        JObject ToJSON();
        void FromJSON(JObject jobj);
    }
}
