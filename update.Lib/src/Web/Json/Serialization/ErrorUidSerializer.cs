/*
 * Converts ErrorUid values to and from JSON strings. Writing uses ToString. Reading requires a
 * string token, advances the reader past it and parses the text with ErrorUid.From.
 */
namespace update.Lib.Web.Json.Serialization {
    using System;
    using Contracts;

    internal class ErrorUidSerializer : IJsonTypeDeserializer, IJsonTypeSerializer {
        public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value) {
            var errorUid = (ErrorUid)value;
            writer.Write(errorUid.ToString());
        }

        public object ReadJson(IJsonDeserializationContext context, IJsonReader reader, Type type) {
            reader.Assert(JsonToken.String);
            var errorUidString = (string) reader.Value;
            reader.Read();
            return ErrorUid.From(errorUidString);
        }
    }
}
