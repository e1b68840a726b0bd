/*
 * Adds or removes the FieldUid entry in the global JSON deserializer table; Register replaces any
 * entry already there for that type.
 */
using update.Crm.Contracts;
using update.Lib.Web.Json.Serialization;

namespace update.Crm.Json
{
	static class BuiltInJsonDeserializers
	{
		public static void Register()
		{
			JsonSerialization.Deserializers[typeof(FieldUid)] = new FieldUidSerializer();
		}

		public static void Unregister()
		{
			JsonSerialization.Deserializers.Remove(typeof(FieldUid));
		}
	}
}
