/*
 * Writes an ActionTemplate as a JSON object. unitId and name are always written, while fileName
 * (taken from Target), fixedParameters and helpId are written only when they hold a value.
 */
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;
using update.Configuration.Contracts;

namespace update.Configuration.Json
{
    class ActionTemplateJsonSerializer : IJsonTypeSerializer
    {
        public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value)
        {
            // A value of another type makes this cast throw, and a null value is written as JSON
            // null.
            ActionTemplate actionTemplate = (ActionTemplate)value;
            if (actionTemplate == null)
            {
                writer.WriteNull();
                return;
            }

            writer.WriteObjectStart();
            writer.WriteProperty("unitId", actionTemplate.UnitId);
            writer.WriteProperty("name", actionTemplate.Name);
            writer.WritePropertyIfNotNullOrEmpty("fileName", actionTemplate.Target);
            writer.WritePropertyIfNotNullOrEmpty("fixedParameters", actionTemplate.FixedParameters);
            writer.WritePropertyIfNotNullOrEmpty("helpId", actionTemplate.HelpId);
            writer.WriteObjectEnd();
        }
    }
}
