/*
 * Register installs custom JSON serializers for ResultSetBusinessObject and InfoAreaData in the
 * shared serializer table. Unregister removes both.
 */
using update.Crm.WebServices.Queries;
using update.Lib.Web.Json.Serialization;
using update.Web.Contracts.Services;

namespace update.Web.Json
{
	internal static class BuiltInJsonSerializers
	{
		public static void Register()
		{
			JsonSerializer.Serializers[typeof(ResultSetBusinessObject)] = new ResultSetBusinessObjectJsonSerializer();
			JsonSerializer.Serializers[typeof(InfoAreaData)] = new InfoAreaDataJsonSerializer();
		}

		public static void Unregister()
		{
			JsonSerializer.Serializers.Remove(typeof(ResultSetBusinessObject));
			JsonSerializer.Serializers.Remove(typeof(InfoAreaData));
		}
	}
}
