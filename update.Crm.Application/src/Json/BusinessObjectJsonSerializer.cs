/*
 * Writes a business object as JSON: its Uid as a string, plus a Values object that holds each
 * field's value keyed by field ID.
 */
namespace update.Crm.Json
{
	using System.Globalization;
	using update.Crm.Contracts.BusinessObjects;
	using update.Lib.Web.Json;
	using update.Lib.Web.Json.Serialization;

	class BusinessObjectJsonSerializer : IJsonTypeSerializer
	{
		#region Implementation of IJsonTypeSerializer

		/// <summary>Writes a value.</summary>
		/// <param name="context">
		/// The serialization context.
		/// </param>
		/// <param name="writer">
		/// The writer.
		/// </param>
		/// <param name="value">
		/// The value.
		/// </param>
		public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value)
		{
			var bo = (IBusinessObject)value;
			// A null value casts to a null reference, so JSON null is written in place of an
			// object.
			if (bo == null)
			{
				writer.WriteNull();
				return;
			}

			writer.WriteObjectStart();
            
			writer.WritePropertyName("Uid");
			writer.Write(bo.Uid.ToString());
            
			var fieldIds = bo.FieldIds;

			writer.WritePropertyName("Values");
			writer.WriteObjectStart();
			foreach (var fieldId in fieldIds)
			{
                // JSON property names must be strings, so field 5 becomes the name "5", formatted
                // with the invariant culture.
                writer.WritePropertyName(fieldId.ToString(CultureInfo.InvariantCulture));
                writer.Write(bo.Get(fieldId));
			}
			writer.WriteObjectEnd();
            
			writer.WriteObjectEnd();
		}

		#endregion
	}
}
