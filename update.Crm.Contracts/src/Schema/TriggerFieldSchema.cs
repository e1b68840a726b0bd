namespace update.Crm.Contracts.Schema
{
	/// <summary>
	/// Data structure that describes a Trigger Field
	/// </summary>
	public class TriggerFieldSchema
	{
		// Need to use unboxed type because of DataContract serializer
		/// <summary>Gets or sets the InfoAreaId of the field in scope</summary>
		public string InfoAreaId { get; set; }

		// Need to use unboxed type because of DataContract serializer
		/// <summary>Gets or sets the FieldId of the field in scope</summary>
		public int FieldId { get; set; }

		/// <summary>Gets or sets the name of the trigger in scope</summary>
		public string TriggerName { get; set; }

		/// <summary>Gets or sets the trigger filter in scope</summary>
		public string Filter { get; set; }
	}
}
