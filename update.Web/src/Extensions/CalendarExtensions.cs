/*
 * Serializes calendar query results to a channel writer as a "calendarItems" array, one
 * "calendarItem" element per entry, each carrying its captions, ids, times, rep, participants,
 * status, type, purpose and flags.
 */
using update.Crm.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using static update.Web.Channels.CalendarChannel;

namespace update.Web.Extensions
{
	internal static class CalendarExtensions
	{
		public static void Feed(this CalendarItemsOutput output, IChannelWriter writer)
		{
			writer.WriteArrayStart("calendarItems");
			foreach (var calendarItem in output.Items)
				calendarItem.Feed(writer);
			writer.WriteArrayEnd();
		}

		public static void Feed(this CalendarItem item, IChannelWriter writer)
		{
			writer.WriteElementStart("calendarItem");
			writer.Write("caption", item.Caption);
			writer.WriteArray("additionalCaptions", item.AdditionalCaptions);
			writer.Write("id", item.Id);
			item.Uid.FeedIfValid(writer, "uid");
			writer.Write("providerId", item.ProviderId);
			writer.Write("start", item.Start);
			// "end" is written only when it lies strictly after "start", so an item whose End
			// equals or precedes its Start goes out with no "end" field at all.
			if (item.Start < item.End)
				writer.Write("end", item.End);
			writer.Write("repId", item.RepId);
			writer.Write("participants", item.Participants);
			writer.Write("status", item.Status);
			writer.Write("type", item.Type);
			writer.Write("purpose", item.Purpose);
			writer.Write("isPrivate", item.IsPrivate);
			writer.Write("isRecurring", item.IsRecurring);
			writer.WriteElementEnd();
		}
	}
}
