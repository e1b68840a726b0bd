/*
 * Identifies one CRM field by its InfoAreaId and its numeric FieldId.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class CrmDataModelField
    {
        #region Public properties
        public string InfoAreaId { get; set; }
        public int FieldId { get; set; }
        #endregion
    }
}
