/*
 * Writes catalogs in three ways: under a "catalog" root, under a root chosen by the caller, or,
 * for a response, as a "catalogs" array.
 */
namespace update.Configuration.Web.Extensions
{
	using update.Configuration.Contracts.Services;
	using update.Web.Base.Contracts.Channels;

	internal static class CatalogExtensions
	{
		public static void Feed(this Catalog catalog, IChannelWriter writer)
		{
			catalog.Feed(writer, "catalog");
		}

		public static void Feed(this Catalog catalog, IChannelWriter writer, string rootName)
		{
			// The numbers, database flags, sync date and usage count are always written; the two
			// names are written only when they are non-null.
			writer.WriteElementStart(rootName);
			writer.Write("catalogNr", catalog.CatalogNr);
			if (catalog.CatalogName != null)
			{
				writer.Write("catalogName", catalog.CatalogName);
			}
			writer.Write("parentCatalogNr", catalog.ParentCatalogNr);
			if (catalog.ParentCatalogName != null)
			{
				writer.Write("parentCatalogName", catalog.ParentCatalogName);
			}
			writer.Write("catalogInDatabase", catalog.CatalogInDatabase);
			writer.Write("lastSynchDate", catalog.LastSynchDate);
			writer.Write("usageCount", catalog.UsageCount);
			writer.Write("valuesInDatabase", catalog.ValuesInDatabase);
			writer.WriteElementEnd();
		}

		public static void Feed(this GetCatalogsResponse response, IChannelWriter writer)
		{
			writer.WriteArrayStart("catalogs");
			// The response must carry a Catalogs list, because it is enumerated directly.
			foreach (Catalog catalog in response.Catalogs)
			{
				// Each catalog is started with a null root name, so the array entries are unnamed
				// elements rather than "catalog" ones.
				catalog.Feed(writer, null);
			}
			writer.WriteArrayEnd();
		}
	}
}
