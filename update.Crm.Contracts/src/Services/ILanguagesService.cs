/*
 * Lists all languages and the station languages, and converts between int language numbers,
 * LanguageCode and LanguageUid.
 */
using System.Collections.Generic;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Dienst für den Zugriff auf die verfügbaren Sprachen.
	/// </summary>
	public interface ILanguagesService
	{
		ICollection<Language> Languages { get; }

		ICollection<Language> StationLanguages { get; }

		LanguageCode ToLanguageCode(int languageNo);

		LanguageUid ToLanguageUid(int languageNo);

		int ToLanguageNo(LanguageCode languageCode);

		LanguageUid CatalogBaseLanguage { get; }

		/// <summary>
		/// Unlike the other lookups, the name lookup takes a service locator as context.
		/// </summary>
		string GetLanguageName(IServiceLocator services, int languageNo);

		Language GetCatalogLanguage(int languageNo);
	}
}
