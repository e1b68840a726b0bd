/*
 * Reads catalog value lists by catalog number and language, with an overload that also takes a
 * parent catalog code, plus a separate read of fixed catalog values.
 */
using System.Collections.Generic;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Maintenance
{
	public interface ICatalogsProvider
	{
		IList<CatalogValue> GetCatalogValues(int catalogNo, LanguageUid languageUid);
		IList<CatalogValue> GetCatalogValues(int catalogNo, int parentCatalogCode, LanguageUid languageUid);
		IList<CatalogValue> GetFixedCatalogValues(int catalogNo, LanguageUid languageUid);
	}
}
