/*
 * Serializes resource planning data to a channel writer: group-by definitions, resource
 * utilization items and reps with their groups. Utilization becomes a "resourceUtilizationItems"
 * array of item elements, and reps become a "reps" array of "resourceUtilizationRep" elements,
 * each with a "repGroups" array.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Web.Extensions
{
	internal static class ResourcePlanningExtensions
	{
		public static void Feed(this GroupByField groupBy, IChannelWriter writer)
		{
			writer.WriteElementStart("groupBy");
			writer.Write("infoAreaId", groupBy.InfoAreaId);
			writer.Write("key", groupBy.Key);
			writer.WriteIfNotEmpty("tableCaption", groupBy.TableCaption);
			writer.WriteArray("fieldIds", groupBy.FieldIds);
			writer.WriteElementEnd();
		}

		public static void Feed(this ResourceUtilization utilization, IChannelWriter writer)
		{
			// When Items is null nothing is written, not even an empty array.
			if (utilization.Items != null)
				utilization.Items.Feed(writer);
		}

		public static void Feed(this System.Collections.Generic.IEnumerable<ResourceUtilizationItem> items, IChannelWriter writer)
		{
			writer.WriteArrayStart("resourceUtilizationItems");
			foreach (var item in items)
				item.Feed(writer);
			writer.WriteArrayEnd();
		}

		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static void Feed(this ResourceUtilizationItem item, IChannelWriter writer)
		{
			writer.WriteElementStart("resourceUtilizationItem");
			item.Uid.Feed(writer);
			writer.Write("repId", item.RepId);
			writer.WriteIfNotNull("caption", item.Caption);
			writer.WriteArray("additionalCaptions", item.AdditionalCaptions);
			// A start or end of DateTime.MinValue, the default value of DateTime, is left out
			// rather than written as year one.
			if (item.Start != DateTime.MinValue)
				writer.Write("start", item.Start);
			if (item.End != DateTime.MinValue)
				writer.Write("end", item.End);
			writer.WriteIfNotNull("participants", item.Participants);
			writer.Write("type", item.Type);
			writer.Write("status", item.Status);
			writer.Write("purpose", item.Purpose);
			writer.Write("isRecurring", item.IsRecurring);
			writer.Write("isPrivate", item.IsPrivate);

			var rootTicketUid = item.RootTicketUid;

			// The root ticket uid goes out under the name "rootTicketUid", and only when it
			// reports itself valid.
			if (rootTicketUid.IsValid)
				item.RootTicketUid.Feed(writer, "rootTicketUid");

			// Parent uids and sort values are left out entirely when null or empty, whereas
			// "repGroups" below is always written, and is empty when Groups is null.
			if (item.ParentUids != null && item.ParentUids.Length != 0)
			{
				writer.WriteArrayStart("parentUids");
				foreach (var parentUid in item.ParentUids)
					parentUid.Feed(writer);
				writer.WriteArrayEnd();
			}

			if (item.SortValues != null && item.SortValues.Length != 0)
			{
				writer.WriteArrayStart("sortValues");
				foreach (var sortValue in item.SortValues)
					writer.Write(sortValue);
				writer.WriteArrayEnd();
			}
			writer.WriteElementEnd();
		}

		public static void Feed(this System.Collections.Generic.IEnumerable<RepWithGroups> reps, IChannelWriter writer)
		{
			writer.WriteArrayStart("reps");
			foreach (var rep in reps)
				rep.Feed(writer);
			writer.WriteArrayEnd();
		}

		public static void Feed(this RepWithGroups rep, IChannelWriter writer)
		{
			writer.WriteElementStart("resourceUtilizationRep");
			writer.Write("repId", rep.RepId);
			writer.WriteArrayStart("repGroups");
			if (rep.Groups != null)
				foreach (var group in rep.Groups)
					writer.Write(group);
			writer.WriteArrayEnd();
			writer.WriteElementEnd();
		}
	}
}
