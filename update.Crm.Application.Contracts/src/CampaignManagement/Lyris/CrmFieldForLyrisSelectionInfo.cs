/*
 * A CRM field, given by FieldId and InfoAreaId, with a Selected flag for use in a selection list.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class CrmFieldForLyrisSelectionInfo
    {
        #region Public properties
        public int FieldId { get; set; }
        public string InfoAreaId { get; set; }
        public bool Selected { get; set; }
        #endregion
    }
}
