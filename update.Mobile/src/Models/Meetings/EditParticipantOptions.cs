/*
 * Options for editing one participant: its uid and rep id, the current acceptance and requirement
 * values, whether each may be changed, a field group and a header text. Header starts as "Cancel",
 * and the copy constructor copies every property so a page model can be built from the options.
 */
namespace update.Mobile.Models.Meetings
{
    using update.Crm.Contracts;
    using update.Mobile.Extensions;

    public class EditParticipantOptions
    {
        public EditParticipantOptions()
        {
            Header = "Cancel";
        }

        public EditParticipantOptions(EditParticipantOptions options)
        {
            Uid = options.Uid;
            RepId = options.RepId;
            Header = options.Header;
            Acceptance = options.Acceptance;
            Requirement = options.Requirement;
            CanRequire = options.CanRequire;
            CanAccept = options.CanAccept;
            FieldGroupName = options.FieldGroupName;
        }

        public RecordUid Uid { get; set; }
        public int? RepId { get; set; }
        public CatalogValueUid Acceptance { get; set; }
        public CatalogValueUid Requirement { get; set; }
        public bool CanRequire { get; set; }
        public bool CanAccept { get; set; }
        public string FieldGroupName { get; set; }

        public string Header { get; set; }
    }
}
