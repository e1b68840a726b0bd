/*
 * Writes catalog definitions, catalog values, maintenance catalog entries with their languages,
 * boolean configuration entries and info area labels to a channel writer. The catalog Feed
 * optionally embeds a values array, and the maintenance entries Feed nests an optional reduced
 * parent entry and the entry's full language list inside each entry. A null entry list or info
 * area sequence writes nothing at all, not even an empty array.
 */
using System.Collections.Generic;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Web.Extensions
{
	static class CatalogExtension
	{
		public static void Feed(this ICatalogValueCollection catalogValues, IChannelWriter writer)
		{
			writer.WriteArrayStart("values");
			// Each value is written in array form under the name "value" inside the "values"
			// array.
			foreach (ICatalogValue catalogValue in catalogValues)
				catalogValue.FeedAsArray(writer, "value");
			writer.WriteArrayEnd();
		}

		/// <summary>
		/// The default parentCode of -1 means that no parentCode is written; any value of 0 or
		/// more, 0 included, is written. With catalogValues null, the values array is left out.
		/// </summary>
		public static void Feed(this ICatalog catalog, IChannelWriter writer, ICatalogValueCollection catalogValues = null, int parentCode = -1, string elementName = null)
		{
			writer.WriteElementStart(elementName ?? "catalog");
			writer.Write("catalogNo", catalog.CatalogNo);
			writer.Write("parentCatalogNo", catalog.ParentCatalogNo);
			// catalogNoCore is left out when it is zero, while catalogNo and parentCatalogNo are
			// always written.
			writer.WriteIfNotZero("catalogNoCore", catalog.CatalogNoCore);
			writer.Write("fixed", catalog.Fixed);
			writer.Write("text", catalog.Text);
			// Rights is written as its integer value.
			writer.Write("rights", (int)catalog.Rights);
			writer.WriteIfNotNull("name", catalog.Name);
			if (parentCode >= 0)
				writer.Write("parentCode", parentCode);
			if (catalogValues != null)
				catalogValues.Feed(writer);

			writer.WriteElementEnd();
		}

		/// <summary>
		/// Wraps the field uid and the value in one catalogValue element, field first.
		/// </summary>
		public static void Feed(this ICatalogValue catalogValue, IChannelWriter writer, Crm.Contracts.FieldUid field)
		{
			writer.WriteElementStart("catalogValue");
			field.Feed(writer);
			catalogValue.Feed(writer);
			writer.WriteElementEnd();
		}

        public static void Feed(this IEnumerable<ICatalog> catalogs, IChannelWriter writer)
        {
            writer.WriteArrayStart("catalogs");
            catalogs.ForEach(catalog => catalog.Feed(writer));
            writer.WriteArrayEnd();
        }

		public static void Feed(this IList<MaintenanceCatalogEntry> catalogEntries, IChannelWriter writer)
		{
			if (catalogEntries == null)
				return;

			writer.WriteArrayStart("catalogEntries");
			foreach (var entry in catalogEntries)
			{
				writer.WriteElementStart("catalogEntry");
				writer.Write("catalogNo", entry.CatalogNo);
				writer.Write("text", entry.Text);
				writer.Write("catalogCode", entry.CatalogCode);
				writer.Write("tenantNo", entry.TenantNo);
				// The parent is reduced to its code, text and number plus a single language
				// holding only the text of its first language, so a parent entry needs at least
				// one language.
				if (entry.ParentEntry != null)
				{
					writer.WriteElementStart("parentEntry");
					writer.Write("catalogCode", entry.ParentEntry.CatalogCode);
					writer.Write("text", entry.ParentEntry.Text);
					writer.Write("catalogNo", entry.ParentEntry.CatalogNo);
					writer.WriteArrayStart("languages");
					writer.WriteElementStart("language");
					writer.Write("text", entry.ParentEntry.Languages[0].Text);
					writer.WriteElementEnd();
					writer.WriteArrayEnd();
					writer.WriteElementEnd();
				}
				// The entry's own languages are written in full, one element each with every
				// property.
				writer.WriteArrayStart("languages");
				foreach (var language in entry.Languages)
				{
					writer.WriteElementStart("language");
					writer.Write("externalKey", language.ExternalKey);
					writer.Write("locked", language.Locked);
					writer.Write("sortNumber", language.SortNumber);
					writer.Write("text", language.Text);
					writer.Write("catalogLanguage", language.CatalogLanguage);
					writer.Write("catalogCode", language.CatalogCode);
					writer.Write("accessRights", language.AccessRights);
					writer.Write("description", language.Description);
					writer.Write("validFrom", language.ValidFrom);
					writer.Write("validUntil", language.ValidUntil);
					writer.WriteElementEnd();
				}
				writer.WriteArrayEnd();
				writer.WriteElementEnd();
			}
			writer.WriteArrayEnd();
		}

		public static void Feed(this ConfigurationEntry<bool> entry, IChannelWriter writer, string elementName = null)
		{
			// Without an entry there is no key to build a name from, so the null value is written
			// under elementName or "entry".
			if (entry == null)
			{
				writer.Write(elementName ?? "entry", (string)null);
				return;
			}
			// The default name joins section and option with an underscore; section "Mail" and
			// option "Enabled" give "Mail_Enabled".
			writer.Write(elementName ?? string.Concat(entry.Key.Section, "_", entry.Key.Option), entry.Value);
		}

		public static void Feed(this IEnumerable<IInfoAreaSchema> infoAreas, IChannelWriter writer)
		{
			if (infoAreas == null)
				return;

			writer.WriteArrayStart("infoAreas");
			foreach (var infoArea in infoAreas)
				writer.Write(infoArea.InfoAreaLabel);
			writer.WriteArrayEnd();
		}
   	}
}
