/*
 * Writes a record uid's info area and record id (as a string), wrapped in a named element ("uid"
 * by default) or written bare into the caller's open element when the name is null. The
 * FeedIfValid variants write nothing at all for an invalid uid.
 */
using update.Crm.Contracts;
using update.Web.Extensions;
using update.Web.Base.Contracts.Channels;
namespace update.Web.Extensions
{
    public static class RecordUidExtension
    {
        public static void Feed(this RecordUid uid, IChannelWriter writer)
        {
            uid.Feed(writer, "uid");
        }

        public static void Feed(this RecordUid uid, IChannelWriter writer, string elementName)
        {
            // A null name writes the two fields straight into the caller's current element.
            if (elementName != null)
                writer.WriteElementStart(elementName);
            writer.Write("infoAreaId", uid.InfoAreaId);
            // The record id goes out as its string form, not as a number.
            writer.Write("recordId", uid.RecordId.ToString());
            if (elementName != null)
                writer.WriteElementEnd();
        }

        public static void FeedIfValid(this RecordUid uid, IChannelWriter writer)
        {
            // An invalid uid produces no element at all, so readers see the key as missing.
            if (uid.IsValid)
                uid.Feed(writer);
        }

        public static void FeedIfValid(this RecordUid uid, IChannelWriter writer, string elementName)
        {
            if (uid.IsValid)
                uid.Feed(writer, elementName);
        }
    }
}
