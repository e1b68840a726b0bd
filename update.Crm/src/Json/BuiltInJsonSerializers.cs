/*
 * Adds or removes the FieldUid entry in the global JSON serializer table, mapping it to
 * FieldUidSerializer.
 */
using update.Crm.Contracts;
using update.Lib.Web.Json.Serialization;

namespace update.Crm.Json
{
	static class BuiltInJsonSerializers
	{
		public static void Register()
		{
			JsonSerializer.Serializers[typeof(FieldUid)] = new FieldUidSerializer();
		}

		public static void Unregister()
		{
			JsonSerializer.Serializers.Remove(typeof(FieldUid));
		}
	}
}
