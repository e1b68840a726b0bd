using update.Lib.Contracts;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// A text in a language.
	/// </summary>
	public class LanguageText
	{
		public LanguageUid Language { get; set; }

		public string Text { get; set; }
	}
}
