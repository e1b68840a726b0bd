/*
 * Unboxes a short and writes it as a JSON number; a boxed value of any other type fails the cast.
 */
namespace update.Lib.Web.Json.Serialization {
    internal class Int16JsonSerializer : IJsonTypeSerializer {
        public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value) {
            writer.Write((short)value);
        }
    }
}
