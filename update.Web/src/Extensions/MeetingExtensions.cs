/*
 * Writes a meeting as a meeting element. It holds the uid and parent uid, each written only when
 * valid and under the name given, followed by arrays of parent link uids and of participants. Each
 * participant goes through the participant serializer.
 */
using update.Crm.Contracts;
using update.Crm.Contracts.Meetings;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Web.Extensions
{
    internal static class MeetingExtensions
    {
        public static void Feed(this Meeting meeting, IChannelWriter writer)
        {
            writer.WriteElementStart("meeting");

            meeting.Uid.FeedIfValid(writer, "meetingUid");
            meeting.ParentUid.FeedIfValid(writer, "parentUid");
            // A null list leaves the array out entirely, while an empty list writes an empty
            // array.
            if (meeting.ParentLinks != null)
            {
                writer.WriteArrayStart("parentLinks");
                foreach (RecordUid parentLink in meeting.ParentLinks)
                {
                    parentLink.Feed(writer);
                }
                writer.WriteArrayEnd();
            }
            if (meeting.Participants != null)
            {
                writer.WriteArrayStart("participants");
                foreach (MeetingParticipant participant in meeting.Participants)
                {
                    participant.Feed(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteElementEnd();
        }
    }
}
