/*
 * Reads and writes FieldUid as a JSON object with optional infoAreaId and fieldId properties. On
 * write, a part equal to the matching part of FieldUid.Invalid is left out. On read, a missing
 * part defaults to that same value, so leaving it out on write still round-trips.
 */
using update.Crm.Contracts;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;

namespace update.Crm.Json
{
	class FieldUidSerializer : IJsonTypeSerializer, IJsonTypeDeserializer
	{
		public object ReadJson(IJsonDeserializationContext context, IJsonReader reader, System.Type type)
		{
			string infoAreaId = FieldUid.Invalid.InfoAreaId;
			int fieldId = FieldUid.Invalid.FieldId;

			reader.Consume(JsonToken.StartObject);
			while (reader.Token == JsonToken.PropertyName)
			{
				var name = reader.Value as string;
				// Read moves past the property name. Each branch then consumes the value, through
				// Deserialize or Skip, so the loop next sees another property name or the closing
				// token.
				reader.Read();
				switch (name)
				{
					case "infoAreaId":
						infoAreaId = (string)context.Deserialize(reader, typeof(string));
						break;

					case "fieldId":
						fieldId = (int)context.Deserialize(reader, typeof(int));
						break;

					default:
						// Unknown properties are ignored
						reader.Skip();
						break;
				}
			}
			reader.Consume(JsonToken.EndObject);
			return new FieldUid(infoAreaId, fieldId);
		}

		public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value)
		{
			var fieldUid = (FieldUid)value;
			writer.WriteObjectStart();
			if (fieldUid.InfoAreaId != FieldUid.Invalid.InfoAreaId)
			{
				writer.WritePropertyName("infoAreaId");
				writer.Write(fieldUid.InfoAreaId);
			}
			if (fieldUid.FieldId != FieldUid.Invalid.FieldId)
			{
				writer.WritePropertyName("fieldId");
				writer.Write(fieldUid.FieldId);
			}
			writer.WriteObjectEnd();
		}
	}
}
