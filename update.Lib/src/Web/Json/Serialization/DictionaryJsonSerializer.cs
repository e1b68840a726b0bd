/*
 * Writes an IDictionary as a JSON object. Each key's ToString becomes the property name, and each
 * value is passed back to the context to be serialized.
 */
namespace update.Lib.Web.Json.Serialization {
    using System.Collections;

    internal class DictionaryJsonSerializer : IJsonTypeSerializer {
        public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value) {
            var dictionary = (IDictionary)value;
            writer.WriteObjectStart();
            foreach (DictionaryEntry entry in dictionary) {
                writer.WritePropertyName(entry.Key.ToString());
                context.Serialize(entry.Value);
            }
            writer.WriteObjectEnd();
        }
    }
}
