/*
 * Campaign designer vertex for an activity response: its item count, its catalog code and parent
 * catalog code, and the Uid of the parent activity.
 */
namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public class ActivityResponseVertexData : CampaignDesignerVertexData
    {
        #region Public properties

        public int ItemsCount { get; set; }
       
        public int CatalogCode { get; set; }

        public int ParentCatalogCode { get; set; }

        public RecordUid ParentActivityUid { set; get; }
        #endregion
    }
}
