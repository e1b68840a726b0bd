/*
 * Writes an enum by its ToString name, as a JSON string rather than a number.
 */
namespace update.Lib.Web.Json.Serialization {
    internal class EnumJsonSerializer : IJsonTypeSerializer {
        public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value) {
            writer.Write(value.ToString());
        }
    }
}
