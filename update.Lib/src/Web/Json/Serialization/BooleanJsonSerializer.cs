/*
 * Unboxes a bool and writes it through the writer's bool overload.
 */
namespace update.Lib.Web.Json.Serialization {
    internal class BooleanJsonSerializer : IJsonTypeSerializer {
        public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value) {
            writer.Write((bool)value);
        }
    }
}
