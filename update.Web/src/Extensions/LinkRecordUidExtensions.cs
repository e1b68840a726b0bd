/*
 * Writes a link record uid as a "link" element, leaving out the link id when it is automatic.
 */
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Web.Extensions;
using update.Web.Base.Contracts.Channels;
namespace update.Web.Extensions
{
    public static class LinkRecordUidExtensions
    {
        public static void Feed(this LinkRecordUid uid, IChannelWriter writer)
        {
            writer.WriteElementStart("link");
            writer.Write("infoAreaId", uid.InfoAreaId);
            writer.Write("recordId", uid.RecordId.ToString());
            // Automatic link ids are omitted, so a missing linkId means the automatic one.
            if (!LinkIds.IsAuto(uid.LinkId))
                writer.Write("linkId", uid.LinkId);
            writer.WriteElementEnd();
        }
    }
}
