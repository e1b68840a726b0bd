/*
 * Writes a process tracking entry as an element with its user, text, record id, creation time,
 * process type, and machine and user names. The two-argument overload uses the default element
 * name "processTrackingEntry".
 */
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Web.Base.Extensions;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Extensions
{
	internal static class ProcessTrackingEntryExtensions
	{
		public static void Feed(this ProcessTrackingEntry entry, IChannelWriter writer)
		{
			entry.Feed(writer, null);
		}

		public static void Feed(this ProcessTrackingEntry entry, IChannelWriter writer, string elementName)
		{
			writer.WriteElementStart(elementName ?? "processTrackingEntry");
			
			writer.Write("user", entry.User);
			writer.Write("text", entry.Text);
			// The raw 64-bit id goes through RecordId, so it is written in RecordId's string form
			// rather than as a number.
			writer.Write("recordId", RecordId.FromInt64(entry.RecordId).ToString());
			writer.Write("dateTimeCreated", entry.DateTimeCreated);
			writer.Write("processType", entry.ProcessType.ToString());
			writer.Write("windowsComputerName", entry.WindowsComputerName);
			writer.Write("windowsUserName", entry.WindowsUserName);
			
			writer.WriteElementEnd();
		}
	}
}
