/*
 * Wraps ready-made JSON text and writes it by re-reading it token by token into the target writer.
 * Null or empty text is written as JSON null.
 */
namespace update.Lib.Web.Json.Serialization {
    public class JsonString : IJsonSerializable {
        private readonly string _json;

        public JsonString(string json) {
            _json = json;
        }

        public string Json {
            get { return _json; }
        }

        public void WriteJson(IJsonWriter writer) {
            if (string.IsNullOrEmpty(Json)) {
                writer.WriteNull();
                return;
            }

            var reader = new JsonReader(Json);
            reader.WriteTo(writer);
        }
    }
}
