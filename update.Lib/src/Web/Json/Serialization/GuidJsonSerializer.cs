/*
 * Writes a Guid as a JSON string in the default ToString format, hyphen-separated hex digits.
 */
namespace update.Lib.Web.Json.Serialization {
    using System;

    internal class GuidJsonSerializer : IJsonTypeSerializer {
        public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value) {
            var guid = (Guid) value;
            writer.Write(guid.ToString());
        }
    }
}
