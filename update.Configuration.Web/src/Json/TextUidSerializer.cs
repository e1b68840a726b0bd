/*
 * Converts TextUid values to and from JSON objects with optional textGroupId and textId
 * properties. Both directions treat the components of TextUid.Invalid as absent, so writing a
 * value and reading it back gives the same value: one with group 5 and an invalid text id is
 * written as {"textGroupId":5} and read back with the invalid text id restored.
 */
using System;
using update.Configuration.Contracts;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;

namespace update.Configuration.Web.Json
{
    internal class TextUidSerializer : IJsonTypeSerializer, IJsonTypeDeserializer
    {
        public object ReadJson(IJsonDeserializationContext context, IJsonReader reader, Type type)
        {
            // Components start as the invalid values, so a property missing from the object leaves
            // that part invalid.
            var textGroupId = TextUid.Invalid.TextGroupId;
            var fieldId = TextUid.Invalid.TextId;

            // The reader must sit on the object start; unknown properties are skipped, so extra
            // fields do not break reading.
            reader.Consume(JsonToken.ObjectStart);
            while (reader.Token == JsonToken.PropertyName)
            {
                var memberName = reader.Value as string;
                reader.Read(); // Consume property name

                switch (memberName)
                {
                    case "textGroupId":
                        textGroupId = (int) context.Deserialize(reader, typeof (int));
                        break;

                    case "textId":
                        fieldId = (int)context.Deserialize(reader, typeof(int));
                        break;

                    default:
                        reader.Skip();
                        break;
                }
            }
            reader.Consume(JsonToken.ObjectEnd);

            return new TextUid(textGroupId, fieldId);
        }

        public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value)
        {
            var textId = (TextUid) value;

            writer.WriteObjectStart();
            if (textId.TextGroupId != TextUid.Invalid.TextGroupId)
            {
                writer.WritePropertyName("textGroupId");
                writer.Write(textId.TextGroupId);
            }
            if (textId.TextId != TextUid.Invalid.TextId)
            {
                writer.WritePropertyName("textId");
                writer.Write(textId.TextId);
            }

            writer.WriteObjectEnd();
        }
    }
}
