/*
 * Carries the state of a participants field: parent record uid, participant id string, participant
 * views, two rep ids, dependency name and field group name.
 */
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Mobile.Models.Meetings;

namespace update.Mobile.Models.Fields
{
    public class ParticipantsFieldValue
    {
        public RecordUid ParentUid { get; set; }
        public string ParticipantIds { get; set; }
		public IList<MeetingParticipantView> Participants { get; set; }
        public int CurrentRepId { get; set; }
        public int MandatoryRepId { get; set; }
        public string DependsOn { get; set; }
        public string FieldGroupName { get; set; }
    }

}
