/*
 * Lazily creates one CatalogValuesCache per operation context under the key "catalogValuesCache"
 * and returns it on later calls, so callers never get null.
 */
using update.Crm.Catalogs;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

namespace update.Mobile.Extensions
{
	internal static class MobileContextExtensions
	{
		[NotNull]
		public static CatalogValuesCache GetCatalogValuesCache(this IOperationContext context)
		{
			var cache = context.Get<CatalogValuesCache>("catalogValuesCache");
			if (cache == null)
			{
				cache = new CatalogValuesCache(update.Lib.ComponentModel.Operation.Current);
				context.Set("catalogValuesCache", cache);
			}
			return cache;
		}
	}
}
