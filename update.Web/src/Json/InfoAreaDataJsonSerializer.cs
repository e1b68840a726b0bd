/*
 * Writes an InfoAreaData as a JSON array of eight values, in the fixed order below, instead of as
 * an object. Readers must go by position, so this order is the wire format.
 */
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;
using update.Web.Contracts.Services;

namespace update.Web.Json
{
	internal class InfoAreaDataJsonSerializer : IJsonTypeSerializer
	{
		public void WriteJson(IJsonSerializationContext context, IJsonWriter writer, object value)
		{
			// A value of any other type throws InvalidCastException here. Null is written as JSON
			// null.
			var infoAreaData = (InfoAreaData)value;
			if (infoAreaData == null)
			{
				writer.WriteNull();
				return;
			}
			writer.WriteArrayStart();
			writer.Write(infoAreaData.InfoAreaId);
			writer.Write(infoAreaData.InfoAreaName);
			writer.Write(infoAreaData.Label);
			writer.Write(infoAreaData.Rights);
			writer.Write(infoAreaData.IsVirtualInfoArea);
			writer.Write(infoAreaData.LabelPlural);
			writer.Write(infoAreaData.BaseInfoAreaId);
			writer.Write(infoAreaData.InfoAreaIdBase);
			writer.WriteArrayEnd();
		}
	}
}
