using System.Collections.Generic;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// New Catalog value structure
	/// </summary>
	public class NewCatalogValue
	{
		/// <summary>Base language text</summary>
		public string BaseLanguageText { get; set; }

		/// <summary>Catalog value below which the new catalog value should be created</summary>
		public string ParentCatalogValue { get; set; }

		/// <summary>Catalog values for all supported languages</summary>
		public IList<LanguageText> LanguageTexts { get; set; }
	}
}
