/*
 * Participant data plus what is needed to add it: the ParentUid and ParentParentUid records, a
 * field group, an optional mandatory rep id, and the uids of removed participants.
 */
namespace update.Mobile.Models.Meetings
{
    using update.Crm.Contracts;
    using update.Mobile.Extensions;

    public class CreateParticipantOptions : MeetingParticipant
    {
        public CreateParticipantOptions()
        {
        }

        public CreateParticipantOptions(CreateParticipantOptions options)
            : base(options)
        {
            ParentUid = options.ParentUid;
            FieldGroupName = options.FieldGroupName;
        }

        public RecordUid ParentUid { get; set; }
        public RecordUid ParentParentUid { get; set; }
        public string FieldGroupName { get; set; }
        public int? MandatoryRepId { get; set; }
        public RecordUid[] RemovedParticipantUids { get; set; }
    }
}
