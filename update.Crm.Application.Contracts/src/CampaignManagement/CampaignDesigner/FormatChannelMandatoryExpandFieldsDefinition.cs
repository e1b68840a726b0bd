/*
 * For one channel name, lists the CRM fields that are mandatory for expansion, each given as an
 * InfoAreaId and FieldId pair.
 */
using update.Crm.Contracts.CampaignManagement.Lyris;

namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public class FormatChannelMandatoryExpandFieldsDefinition
    {
        #region Public properties

        public string Channel { get; set; }
        public CrmDataModelField[] Fields { get; set; }
        #endregion
    }
}
