/*
 * Look up catalog values for a CatalogValueUid. A uid with a parent code of 0 or more gets the
 * parent-filtered list, and any other uid gets the full list. GetValueOrDefault searches that list
 * by code and returns null when the code is absent.
 */
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Services;

namespace update.Mobile.Extensions
{
	internal static class CatalogServiceExtensions
	{
		/// <summary>
		/// For example, "#3~#7" searches values under parent 3, while "#7" (parent -1) searches the
		/// whole catalog.
		/// </summary>
		public static ICatalogValueCollection GetValues(this ICatalogsService catalogs, CatalogUid catalog, CatalogValueUid value)
		{
			return value.ParentCode >= 0 ? catalogs.GetValues(catalog, value.ParentCode) : catalogs.GetValues(catalog);
		}

		public static ICatalogValueCollection GetValues(this ICatalogsService catalogs, FieldUid field, CatalogValueUid value)
		{
			return value.ParentCode >= 0 ? catalogs.GetValues(field, value.ParentCode) : catalogs.GetValues(field);
		}

		public static ICatalogValue GetValueOrDefault(this ICatalogsService catalogs, CatalogUid catalog, CatalogValueUid value)
		{
			return catalogs.GetValues(catalog, value).TryFromCode(value.Code, out var result) ? result : null;
		}

		public static ICatalogValue GetValueOrDefault(this ICatalogsService catalogs, FieldUid field, CatalogValueUid value)
		{
			return catalogs.GetValues(field, value).TryFromCode(value.Code, out var result) ? result : null;
		}
	}
}
