/*
 * Writes a filter set as a "filterSet" element with its id, optional name and flags, then an items
 * array with one element per item (filter name, info area, visibility).
 */
using update.Crm.Contracts.Services;
using update.Web.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
namespace update.Web.Extensions
{
	public static class FilterSetExtensions
	{
		public static void Feed(this FilterSet filterSet, IChannelWriter writer)
		{
			writer.WriteElementStart("filterSet");
			writer.Write("id", filterSet.Id);
			writer.WriteIfNotNull("name", filterSet.Name);
			writer.Write("isReadOnly", filterSet.IsReadOnly);
			writer.Write("isDefault", filterSet.IsDefault);
			// The items array is always written and is empty when Items is null, so readers always
			// find the key.
			writer.WriteArrayStart("items");
			if (filterSet.Items != null)
			{
				foreach (var filterSetItem in filterSet.Items)
				{
					writer.WriteElementStart("item");
					writer.WriteIfNotNull("filterName", filterSetItem.FilterName);
					writer.Write("infoAreaId", filterSetItem.InfoAreaId);
					writer.Write("visible", filterSetItem.Visible);
					writer.WriteElementEnd();
				}
			}
			writer.WriteArrayEnd();
			writer.WriteElementEnd();
		}
	}
}
