namespace update.Mobile.Lib
{
	using update.Crm.Contracts;

	/// <summary>
	/// Represents a record template field.
	/// </summary>
	public class RecordTemplateField
	{
		/// <summary>
		/// The field uid.
		/// </summary>
		public FieldUid Field { get; set; }

		/// <summary>
		/// The field value.
		/// </summary>
		public object Value { get; set; }

		/// <summary>
		/// The function name.
		/// </summary>
		public string Function { get; set; }
	}
}
