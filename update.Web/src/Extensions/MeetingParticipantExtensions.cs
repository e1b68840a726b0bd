/*
 * Writes a meeting participant as a participant element, leaving out each optional member that is
 * null, None or invalid; repId is the one value always written.
 */
using System;
using update.Crm.Contracts.Meetings;
using update.Web.Base.Extensions;
using update.Web.Base.Contracts.Channels;
using UserStatus = update.Crm.Contracts.Catalogs.ParticipationState;
using ParticipantType = update.Crm.Contracts.Catalogs.ParticipationType;

namespace update.Web.Extensions
{
	internal static class MeetingParticipantExtensions
	{
		public static void Feed(this MeetingParticipant participant, IChannelWriter writer)
		{
			writer.WriteElementStart("participant");
			if (participant.Caption != null)
			{
				writer.Write("caption", participant.Caption);
			}
			if (participant.Image != null)
			{
				writer.Write("image", participant.Image);
			}
            writer.Write("repId", participant.RepId);
            // Status and type are written as their integer enum values and left out when None, so
            // a reader must treat a missing key as None.
            if (participant.Status != UserStatus.None)
            {
                writer.Write("status", (int)participant.Status);
            }
            if (participant.Type != ParticipantType.None)
            {
                writer.Write("type", (int)participant.Type);
            }
            if (participant.Uid.IsValid)
            {
                participant.Uid.Feed(writer, "uid");
            }
            if (participant.LinkUid.IsValid)
            {
                participant.LinkUid.Feed(writer, "linkUid");
            }
			writer.WriteElementEnd();
		}
	}
}
