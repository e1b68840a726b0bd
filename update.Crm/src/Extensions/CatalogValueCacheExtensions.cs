/*
 * Adds overloads to catalog cache lookups that take a numeric parent code, turn it into the
 * cache's string parent value and pass it on to the matching ICatalogValuesCache method. The
 * TextFrom helpers instead fetch a catalog value and reduce it to its display text.
 */
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Extensions
{
	public static class CatalogValueCacheExtensions
	{
		[CanBeNull]
		public static ICatalogValueCollection GetValues(this ICatalogValuesCache cache, CatalogUid uid, int parentCode)
		{
			return cache.GetValues(uid, ToParentValue(parentCode));
		}

		/// <summary>
		/// A negative code means no parent and maps to null, while zero or more gets a "#" prefix,
		/// so 5 becomes "#5" and -1 becomes null.
		/// </summary>
		private static string ToParentValue(int parentCode)
		{
			return parentCode >= 0 ? "#" + parentCode : null;
		}

		[CanBeNull]
		public static ICatalogValueCollection GetValues(this ICatalogValuesCache cache, CatalogUid uid, int parentCode, LanguageUid language)
		{
			return cache.GetValues(uid, ToParentValue(parentCode), language);
		}

		[CanBeNull]
		public static ICatalogValue ValueFromExternalKey(this ICatalogValuesCache cache, CatalogUid uid, string externalKey, int parentCode)
		{
			return cache.ValueFromExternalKey(uid, externalKey, ToParentValue(parentCode));
		}

		[CanBeNull]
		public static ICatalogValue ValueFromText(this ICatalogValuesCache cache, CatalogUid uid, string text, int parentCode)
		{
			return cache.ValueFromText(uid, text, ToParentValue(parentCode));
		}

		/// <summary>
		/// Returns null instead of throwing when no value matches the code, and otherwise the
		/// value's DisplayText.
		/// </summary>
		public static string TextFromCode(this ICatalogValuesCache cache, IBusinessObject bo, int fieldId, int code)
		{
			ICatalogValue value = cache.ValueFromCode(bo, fieldId, code);
			return value == null ? null : value.DisplayText;
		}

		/// <summary>
		/// parentValue is already in the cache's string form, such as "#5", not a numeric parent
		/// code.
		/// </summary>
		public static string TextFromCode(this ICatalogValuesCache cache, CatalogUid uid, int code, string parentValue = null)
		{
			ICatalogValue value = cache.ValueFromCode(uid, code, parentValue);
			return value == null ? null : value.DisplayText;
		}

		public static string TextFromExternalKey(this ICatalogValuesCache cache, CatalogUid uid, string externalKey, string parentValue = null)
		{
			ICatalogValue value = cache.ValueFromExternalKey(uid, externalKey, parentValue);
			return value == null ? null : value.DisplayText;
		}
	}
}
