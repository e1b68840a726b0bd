namespace update.Crm.Json
{
	using System;
	using update.Crm.Core.Contracts;
	using update.Lib.Web.Json;
	using update.Lib.Web.Json.Serialization;

	sealed class StatSeqNoJsonSerializer : IJsonTypeDeserializer, IJsonTypeSerializer
	{
		#region Implementation of IJsonTypeDeserializer

		/// <summary>Reads the json string.</summary>
		/// <param name="context">
		/// The context.
		/// </param>
		/// <param name="reader">
		/// The reader.
		/// </param>
		/// <param name="type">
		/// The expected value type.
		/// </param>
		/// <returns>The value.</returns>
		public object ReadJson(IJsonDeserializationContext context, IJsonReader reader, Type type)
		{
			// JSON null becomes StatSeqNo.Invalid, which mirrors WriteJson writing null for
			// invalid values.
			if (reader.Token == JsonToken.Null)
			{
				reader.Consume(JsonToken.Null);
				return StatSeqNo.Invalid;
			}

			if (reader.Token == JsonToken.String)
			{
				// A string is parsed with StatSeqNo.Parse. Its parse errors propagate to the
				// caller.
				var url = reader.Value as string;
				reader.Read();
				return StatSeqNo.Parse(url);
			}

            // A bare integer is read as a single long; the reader gives Int or Long by its size.
            if (reader.Token == JsonToken.Integer || reader.Token == JsonToken.Long)
            {
	            var value = Convert.ToInt64(reader.Value);
	            reader.Read();
	            return new StatSeqNo(value);
            }

			// Missing properties default to 0. Unknown properties are skipped, so extra fields are
			// tolerated.
			int statNo = 0, seqNo = 0;

			reader.Consume(JsonToken.ObjectStart);
			while (reader.Token == JsonToken.PropertyName)
			{
				var propName = reader.Value as string;
				reader.Read();
				switch (propName)
				{
					case "statNo":
						statNo = (int)context.Deserialize(reader, typeof(int));
						break;
					case "seqNo":
						seqNo = (int)context.Deserialize(reader, typeof(int));
						break;
					default:
						reader.Skip();
						break;
				}
			}
			reader.Consume(JsonToken.ObjectEnd);

			return new StatSeqNo(statNo, seqNo);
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

            var s = (StatSeqNo)value;
			// An invalid value is written as null, so it round-trips to StatSeqNo.Invalid.
			if (!s.IsValid)
			{
				writer.WriteNull();
				return;
			}
			writer.WriteObjectStart();
			writer.WriteProperty("statNo", s.StatNo);
			writer.WriteProperty("seqNo", s.SeqNo);
			writer.WriteObjectEnd();
		}

		#endregion
	}
}
