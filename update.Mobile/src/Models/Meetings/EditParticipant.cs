/*
 * Edit page model for a participant. It keeps the edit options and adds a title, the participant
 * view, a top header, and the acceptance and requirement value lists to choose from.
 */
namespace update.Mobile.Models.Meetings
{
    using update.Mobile.Models.Catalogs;

    public class EditParticipant : EditParticipantOptions
    {
        public EditParticipant(EditParticipantOptions options)
            : base(options)
        {
        }

        public string Title { get; set; }
        public MeetingParticipantView Participant { get; set; }
        public Header TopHeader { get; set; }
        public CatalogValueList AcceptanceList { get; set; }
        public CatalogValueList RequirementList { get; set; }
    }
}
