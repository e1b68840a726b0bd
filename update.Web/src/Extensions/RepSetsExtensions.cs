/*
 * Writes a rep set as a repSet element with its name and an items array of rep elements, each
 * holding only a rep id.
 */
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Services;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using update.Crm.Contracts.Schema;

namespace update.Web.Extensions
{
	internal static class RepSetsExtensions
	{
		public static void Feed(this RepSet repSet, IChannelWriter writer)
		{
			writer.WriteElementStart("repSet");
			writer.Write("name", repSet.Name);
			writer.WriteArrayStart("items");
			// Null Items still produce an empty items array.
			if (repSet.Items != null)
			{
			    foreach (RepSetItem item in repSet.Items)
			    {
					item.Feed(writer);
			    }
			}
			writer.WriteArrayEnd();
			writer.WriteElementEnd();
		}

		public static void Feed(this RepSetItem repSetItem, IChannelWriter writer)
		{
			writer.WriteElementStart("rep");
			writer.Write("repId", repSetItem.RepId);
			writer.WriteElementEnd();
		}
	}
}
