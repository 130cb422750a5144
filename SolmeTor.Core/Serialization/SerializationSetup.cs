/*
 * Calling the empty Init triggers the static constructor, which registers the Json.NET handlers
 * once.
 */
using SolmeTor.Core.Models;

namespace SolmeTor.Core.Serialization
{
    public static class SerializationSetup
    {
        public static void Init() { }

        static SerializationSetup()
        {
            JObjectSerialization.Init();
        }
    }
}
