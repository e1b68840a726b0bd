/*
 * MeetingParticipant identifies a participant by record uid and optional rep id, with requirement
 * and acceptance values, and its copy constructor copies all four. CreateParticipantsOptions holds
 * only a record uid.
 */
namespace update.Mobile.Models.Meetings
{
    using update.Crm.Contracts;
    using update.Mobile.Extensions;

    public class MeetingParticipant
    {
        public MeetingParticipant()
        {
        }

        public MeetingParticipant(MeetingParticipant other)
        {
            Uid = other.Uid;
            RepId = other.RepId;
            Requirement = other.Requirement;
            Acceptance = other.Acceptance;
        }

        public RecordUid Uid { get; set; }
        public int? RepId { get; set; }
        public CatalogValueUid Requirement { get; set; }
        public CatalogValueUid Acceptance { get; set; }
    }

    public class CreateParticipantsOptions
    {
        public RecordUid Uid { get; set; }
    }
}
