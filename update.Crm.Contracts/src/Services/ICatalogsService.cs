/*
 * Defines catalog access for a service that takes part in init and dispose. Catalogs and their
 * values are reached either by CatalogUid or by FieldUid, and ToCatalogUid turns a FieldUid into a
 * CatalogUid. Value lookups are overloads that can narrow by a parent entry, given as an int code
 * or a string value, and by language. Code and text conversion, adding values, maintenance
 * requests and entry searches complete the contract.
 */
using System.Collections.Generic;
using update.Crm.Contracts.Catalogs;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Dienst für den Zugriff auf Kataloge und Katalogwerte.
	/// </summary>
	public interface ICatalogsService : IInitAndDisposableService
	{
		/// <summary>
		/// Zeigt an, ob die Station Kataloge pflegen darf.
		/// </summary>
		bool IsCatalogMaintenanceStation { get; }

		/// <summary>
		/// fixedCatalogs defaults to false when omitted.
		/// </summary>
		ICollection<ICatalog> GetCatalogs(bool fixedCatalogs = false);

		/// <summary>
		/// GetCatalog is marked NotNull while TryGetCatalog is CanBeNull, so only the Try form
		/// needs a null check.
		/// </summary>
		[NotNull]
		ICatalog GetCatalog(CatalogUid uid);

		[CanBeNull]
		ICatalog TryGetCatalog(CatalogUid uid);

		[NotNull]
		ICatalog GetCatalog(FieldUid fieldUid);

		RightsFlags GetCatalogRights(CatalogUid uid);

		[NotNull]
		ICatalogValueCollection GetValues(CatalogUid uid);

		[NotNull]
		ICatalogValueCollection GetValues(CatalogUid uid, LanguageUid language);

		[NotNull]
		ICatalogValueCollection GetValues(CatalogUid uid, int parentCatalogCode);

		[NotNull]
		ICatalogValueCollection GetValues(CatalogUid uid, int parentCatalogCode, LanguageUid language);

		[NotNull]
		ICatalogValueCollection GetValues(CatalogUid uid, string parentCatalogValue);

		[NotNull]
		ICatalogValueCollection GetValues(CatalogUid uid, string parentCatalogValue, LanguageUid language);

		[NotNull]
		ICatalogValueCollection GetValues(FieldUid fieldUid);

		[NotNull]
		ICatalogValueCollection GetValues(FieldUid fieldUid, int parentCatalogCode);

		[NotNull]
		ICatalogValueCollection GetValues(FieldUid fieldUid, int parentCatalogCode, LanguageUid language);

		[NotNull]
		ICatalogValueCollection GetValues(FieldUid fieldUid, string parentCatalogValue);

		[NotNull]
		ICatalogValueCollection GetValues(FieldUid fieldUid, string parentCatalogValue, LanguageUid language);

		/// <summary>
		/// CodeToText and TextToCode convert between an int catalog code and its text, optionally
		/// within the scope of a parent catalog value.
		/// </summary>
		string CodeToText(FieldUid fieldUid, int catalogCode, string parentCatalogValue);

		string CodeToText(FieldUid fieldUid, int catalogCode);

		int TextToCode(FieldUid fieldUid, string text, string parentCatalogValue);

		int TextToCode(FieldUid fieldUid, string text);

		ICatalogValue AddValue(FieldUid fieldUid, NewCatalogValue newCatalogValue);

		CatalogUid ToCatalogUid(FieldUid fieldUid);

		CatalogMaintenanceResponse ExecuteMaintenance(CatalogMaintenanceRequest request);

		/// <summary>
		/// options defaults to null, so it may be omitted.
		/// </summary>
		IList<MaintenanceCatalogEntry> FindValues(CatalogUid uid, FindCatalogEntriesOptions options = null);

		IList<MaintenanceCatalogEntry> FindValues(FindCatalogEntriesOptions options);

		MaintenanceCatalogEntry AddValue(AddNewCatalogEntryRequest request);

		MaintenanceCatalogEntry UpdateValue(UpdateCatalogEntryRequest request);
	}
}
