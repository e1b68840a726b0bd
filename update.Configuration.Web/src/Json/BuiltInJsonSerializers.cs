/*
 * Registers and removes the TextUid serializer in the shared JSON serializer table, mirroring the
 * deserializer registration with its own instance.
 */
using update.Configuration.Contracts;
using update.Lib.Web.Json.Serialization;

namespace update.Configuration.Web.Json
{
    internal static class BuiltInJsonSerializers
    {
        public static void Register()
        {
            JsonSerializer.Serializers[typeof(TextUid)] = new TextUidSerializer();
        }

        public static void Unregister()
        {
            JsonSerializer.Serializers.Remove(typeof(TextUid));
        }
    }
}
