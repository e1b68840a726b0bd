namespace update.Crm.Json
{
	using update.Crm.Contracts;
	using update.Crm.Core.Contracts;
	using update.Lib.Web.Json.Serialization;

	/// <summary>
	/// A static helper class that registers built-in JSON deserializers (used for command parameters and results and VML).
	/// </summary>
	static class BuiltInJsonDeserializers
	{
		public static void Register()
		{
			// Only RecordUid and StatSeqNo can be read back. RecordId and IBusinessObject are
			// registered for writing only.
			JsonSerialization.Deserializers[typeof(RecordUid)] = new RecordUidJsonSerializer();
			JsonSerialization.Deserializers[typeof(StatSeqNo)] = new StatSeqNoJsonSerializer();
		}

		public static void Unregister()
		{
			// Removes whatever deserializer is registered under these types, including one that
			// Register did not add.
			JsonSerialization.Deserializers.Remove(typeof(RecordUid));
			JsonSerialization.Deserializers.Remove(typeof(StatSeqNo));
		}
	}
}
