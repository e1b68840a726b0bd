/*
 * Writes a ResultSetBusinessObject as a JSON object. It holds "Uid" as a string and, when values
 * exist, a "Values" object that maps each field id, as a string, to its value.
 */
using update.Crm.WebServices.Queries;
using update.Lib.Web.Json.Serialization;

namespace update.Web.Json
{
	using update.Crm.WebServices;
	using update.Lib.Web.Json;

	/// <summary>
	/// Represents a JSON serializer for <see cref="T:update.Crm.WebServices.Queries.ResultSetBusinessObject" />.
	/// </summary>
	internal class ResultSetBusinessObjectJsonSerializer : IJsonTypeSerializer
	{
		#region Public methods

		public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value)
		{
			var rb = (ResultSetBusinessObject)value;
			if (rb == null)
			{
				writer.WriteNull();
				return;
			}

			writer.WriteObjectStart();

			writer.WritePropertyName("Uid");
			// For example, a result with one field 3 holding "abc" gives
			// {"Uid":"…","Values":{"3":"abc"}}.
			writer.Write(rb.Uid.ToString());

			FieldAndValue[] values = rb.Values;
			// When Values is null, the "Values" property is left out entirely rather than written
			// as null.
			if (values != null)
			{
				writer.WritePropertyName("Values");
				writer.WriteObjectStart();
				foreach (var item in values)
				{
					writer.WritePropertyName(item.FieldId.ToString());
					writer.Write(item.Value);
				}
				writer.WriteObjectEnd();
			}

			writer.WriteObjectEnd();
		}

		#endregion
	}
}
