/*
 * Unboxes a DateTime and hands it to the writer, which chooses the date format.
 */
namespace update.Lib.Web.Json.Serialization {
    internal class DateTimeJsonSerializer : IJsonTypeSerializer {
        public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value) {
            writer.Write((System.DateTime)value);
        }
    }
}
