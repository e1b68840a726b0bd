namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// One text value for a single language.
	/// </summary>
	public class LocalizedText
	{
		/// <summary>
		/// Gets or sets the LanguageNo of the text.
		/// </summary>
		public int LanguageNo { get; set; }	

		/// <summary>
		/// Gets or sets the native text value of the field.
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// Gets or sets the display text of the field.
		/// </summary>
		public string DisplayText { get; set; }
		
		/// <summary>
		/// Gets or sets the RecordId of the field text. Catalog text objects have a RecordId.
		/// </summary>
		public RecordId RecordId { get; set; }
	}
}
