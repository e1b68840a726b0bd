/*
 * Writes a TimeSpan as its total milliseconds, a double, and reads it back from an int, long or
 * double token.
 */
namespace update.Lib.Web.Json.Serialization {
    using System;

    internal class TimeSpanJsonSerializer : IJsonTypeSerializer, IJsonTypeDeserializer {
        public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value) {
            var timeSpan = (TimeSpan) value;
            writer.Write(timeSpan.TotalMilliseconds);
        }

        public object ReadJson(IJsonDeserializationContext context, IJsonReader reader, Type type) {
            // Any other token throws JsonException. For example, 1.5 seconds is written as 1500
            // and read back from 1500. This method leaves the reader on the number token.
            reader.Assert(JsonToken.Double, JsonToken.Long, JsonToken.Int);
            if (reader.Token == JsonToken.Int) {
                return TimeSpan.FromMilliseconds((int) reader.Value);
            }
            if (reader.Token == JsonToken.Long) {
                return TimeSpan.FromMilliseconds((long) reader.Value);
            }
            return TimeSpan.FromMilliseconds((double) reader.Value);
        }
    }
}
