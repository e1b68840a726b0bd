/*
 * Converts a DateTimeOffset to its UTC DateTime before writing, so the original offset does not
 * appear in the output.
 */
namespace update.Lib.Web.Json.Serialization {
    using System;

    internal class DateTimeOffsetJsonSerializer : IJsonTypeSerializer {
        public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value) {
            var dateTimeOffset = (DateTimeOffset) value;
            writer.Write(dateTimeOffset.UtcDateTime);
        }
    }
}
