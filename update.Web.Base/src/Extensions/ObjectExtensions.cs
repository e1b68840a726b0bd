/*
 * Serializes any object to a JSON string with camel-cased property names. One static
 * JsonSerializer is shared by all calls, and each call wraps a fresh StringWriter in its own
 * JsonWriter.
 */
using System.IO;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;

namespace update.Web.Base.Extensions
{
    public static class ObjectExtensions
    {
        public static string ToJson(this object value)
        {
            using (var textWriter = new StringWriter())
            {
                var jsonWriter = new JsonWriter(textWriter) { CamelCasePropertiesNames = true };
                _jsonSerializer.Serialize(jsonWriter, value);
                return textWriter.ToString();
            }
        }

        private static readonly JsonSerializer _jsonSerializer = new JsonSerializer();
    }
}
