namespace update.Crm.Json
{
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Core.Contracts;
	using update.Lib.Web.Json.Serialization;

	/// <summary>
	/// A static helper class that registers built-in JSON serializers (used for command parameters and results and VML).
	/// </summary>
	static class BuiltInJsonSerializers
	{
		public static void Register()
		{
			JsonSerializer.Serializers[typeof(IBusinessObject)] = new BusinessObjectJsonSerializer();
			// RecordId is written as a plain JSON string, which RecordUidJsonSerializer reads back
			// through the RecordId deserializer.
			JsonSerializer.Serializers[typeof(RecordId)] = new StringJsonSerializer();
			// RecordUid and StatSeqNo share one class for reading and writing, so the JSON shapes
			// stay symmetric.
			JsonSerializer.Serializers[typeof(RecordUid)] = new RecordUidJsonSerializer();
			JsonSerializer.Serializers[typeof(StatSeqNo)] = new StatSeqNoJsonSerializer();
		}

		public static void Unregister()
		{
			// Removes by type key, so a serializer registered elsewhere for these types is removed
			// as well.
			JsonSerializer.Serializers.Remove(typeof(IBusinessObject));
			JsonSerializer.Serializers.Remove(typeof(RecordId));
			JsonSerializer.Serializers.Remove(typeof(RecordUid));
			JsonSerializer.Serializers.Remove(typeof(StatSeqNo));
		}
	}
}
