/*
 * Abstract base for campaign designer vertex payloads, giving each vertex a record Uid and a table
 * caption.
 */
using update.Crm.Contracts.Services;

namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public abstract class CampaignDesignerVertexData
    {
        #region Properties
        public RecordUid Uid { get; set; }
        public TableCaptionResultItem TableCaption { get; set; }
        #endregion
    }
}
