/*
 * Display form of a participant. It adds a style, text, the catalog entries for requirement and
 * acceptance, and flags for whether the participant can be required, accepted or removed.
 */
namespace update.Mobile.Models.Meetings
{
    using update.Mobile.Models.Catalogs;

    public class MeetingParticipantView : MeetingParticipant
    {
        public string Style { get; set; }
        public string Text { get; set; }
        public CatalogValue RequirementCatalogValue { get; set; }
        public CatalogValue AcceptanceCatalogValue { get; set; }
        public bool CanRequire { get; set; }
        public bool CanAccept { get; set; }
        public bool CanRemove { get; set; }
    }
}
