using update.Lib.Contracts;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Information about a languange
	/// </summary>
	public class Language
	{
		/// <summary>Gets or sets the uid of this language</summary>
		public LanguageUid Uid { get; set; }

		/// <summary>Gets a boolean value indicating whether this is a catalog base language</summary>
		public bool IsCatalogBaseLanguage { get; set; }

		/// <summary>Gets a boolean value indicating whether this is a catalog language</summary>
		public bool IsCatalogLanguage { get; set; }

		/// <summary>Gets or sets the LanguageNo of the base language</summary>
		public int ParentLanguageNo { get; set; }

		/// <summary>Gets the name of the language in CRM in plain text</summary>
		public string Text { get; set; }

		/// <summary>Gets or sets the catalog code, i.e the LanguageNo of this language</summary>
		public int CatalogCode { get; set; }

		/// <summary>
		/// Catalog text of the language.
		/// </summary>
		public string CatalogText { get; set; }
	}
}
