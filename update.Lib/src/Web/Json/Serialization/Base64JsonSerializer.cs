/*
 * Writes a byte array as one JSON string holding its Base64 encoding; the value must be a byte[].
 */
namespace update.Lib.Web.Json.Serialization {
    using System;

    internal class Base64JsonSerializer : IJsonTypeSerializer {
        public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value) {
            writer.Write(Convert.ToBase64String((byte[])value));
        }
    }
}
