/*
 * Registers and removes the TextUid deserializer in the shared JSON deserializer table;
 * registering again replaces the existing entry for that type.
 */
using update.Configuration.Contracts;
using update.Lib.Web.Json.Serialization;

namespace update.Configuration.Web.Json
{
    internal static class BuiltInJsonDeserializers
    {
        public static void Register()
        {
            JsonSerialization.Deserializers[typeof(TextUid)] = new TextUidSerializer();
        }

        public static void Unregister()
        {
            JsonSerialization.Deserializers.Remove(typeof(TextUid));
        }
    }
}
