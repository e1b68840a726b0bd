/*
 * Unboxes a double and writes it as a JSON number.
 */
namespace update.Lib.Web.Json.Serialization {
    internal class DoubleJsonSerializer : IJsonTypeSerializer {
        public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value) {
            writer.Write((double)value);
        }
    }
}
