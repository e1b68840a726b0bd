using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// All language variants of one text, grouped under a single key.
	/// </summary>
	public class LocalizedTexts
	{
		/// <summary>
		/// Gets or sets the key of the localized text.
		/// </summary>
		public StatSeqNo Key { get; set; }

		/// <summary>
		/// Gets or sets the UID of the field for which the texts are created.
		/// </summary>
		public FieldUid Field { get; set; }

		/// <summary>
		/// Gets or sets the best language to choose from the Texts collection.
		/// </summary>
		public Language BestLanguage { get; set; }

		/// <summary>
		/// Gets or sets the list of localized texts.
		/// </summary>
		public LocalizedText[] Texts { get; set; }
	}
}
