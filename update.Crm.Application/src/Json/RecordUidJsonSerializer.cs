/*
 * Converts RecordUid values to and from JSON. Reading accepts null, a string handed to
 * RecordUid.Parse, or an object with infoAreaId and recordId properties. Writing produces either
 * null or that object form.
 */
namespace update.Crm.Json
{
	using System;
	using update.Crm.Contracts;
	using update.Lib.Web.Json;
	using update.Lib.Web.Json.Serialization;

	sealed class RecordUidJsonSerializer : IJsonTypeDeserializer, IJsonTypeSerializer
	{
		#region Implementation of IJsonTypeDeserializer

		/// <summary>
		/// Reads the json string.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="reader">The reader.</param>
		/// <param name="type">The expected value type.</param>
		/// <returns>The value.</returns>
		public object ReadJson(IJsonDeserializationContext context, IJsonReader reader, Type type)
		{
			if (reader.Token == JsonToken.Null)
			{
				reader.Consume(JsonToken.Null);
				// JSON null is read as RecordUid.Invalid rather than as a null value.
				return RecordUid.Invalid;
			}

			if (reader.Token == JsonToken.String)
			{
				var url = reader.Value as string;
				// The string is taken from the reader before Read moves past it.
				reader.Read();
				return RecordUid.Parse(url);
			}

			string infoAreaId = null;
			var recordId = RecordId.Invalid;

			reader.Consume(JsonToken.ObjectStart);
			while (reader.Token == JsonToken.PropertyName)
			{
				var propName = reader.Value as string;
				reader.Read();
				// Properties may come in any order. Unknown properties are skipped along with
				// their values, and a missing property leaves infoAreaId null or recordId Invalid.
				switch (propName)
				{
					case "infoAreaId":
						infoAreaId = (string)context.Deserialize(reader, typeof(string));
						break;
					case "recordId":
						var o = context.Deserialize(reader, typeof(RecordId));
                        // A recordId that deserializes to null keeps RecordId.Invalid.
                        if (o == null) { break; }

                        recordId = (RecordId)o;
						break;
					default:
						reader.Skip();
						break;
				}
			}
			reader.Consume(JsonToken.ObjectEnd);

			return RecordUid.From(infoAreaId, recordId);
		}

		#endregion

		#region Implementation of IJsonTypeSerializer

		/// <summary>
		/// Writes a value.
		/// </summary>
		/// <param name="context">The serialization context.</param>
		/// <param name="writer">The writer.</param>
		/// <param name="value">The value.</param>
		public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value)
		{
			if (value == null)
			{
				writer.WriteNull();
				return;
			}

			var uid = (RecordUid)value;
			// A uid that is neither valid nor new is written as null, which ReadJson reads back as
			// RecordUid.Invalid.
			if (!uid.IsValid && !uid.IsNew)
			{
				writer.WriteNull();
				return;
			}

			writer.WriteObjectStart();
			if (!string.IsNullOrEmpty(uid.InfoAreaId))
			{
				writer.WritePropertyName("infoAreaId");
				writer.Write(uid.InfoAreaId);
			}
			// An invalid record ID is left out, so only infoAreaId is written. Reading that back
			// gives RecordUid.From(infoAreaId, RecordId.Invalid).
			if (uid.RecordId.IsValid)
			{
				writer.WritePropertyName("recordId");
				writer.Write(uid.RecordId.ToString());
			}
			writer.WriteObjectEnd();
		}

		#endregion
	}
}
