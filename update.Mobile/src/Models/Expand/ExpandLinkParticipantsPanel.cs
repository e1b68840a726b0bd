/*
 * Expand panel listing the participants of a parent record, with the actions offered for adding
 * more and the field group used.
 */
namespace update.Mobile.Models.Expand
{
    using System.Collections.Generic;

    using update.Crm.Contracts;
    using update.Mobile.Models.Meetings;

    public class ExpandLinkParticipantsPanel : IExpandPanel
    {
        public string Title { get; set; }
        public RecordUid ParentUid { get; set; }
        public IList<MeetingParticipantView> Participants { get; set; }
        public IList<ActionItem> AddActions { get; set; }
        public string FieldGroupName { get; set; }
    }
}
