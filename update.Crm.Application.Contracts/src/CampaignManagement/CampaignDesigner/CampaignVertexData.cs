/*
 * Payload for a campaign vertex: start and end dates, the CampaignState value, and a separate
 * display text for that state.
 */
using System;
using update.Crm.Contracts.Catalogs;

namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public class CampaignVertexData : CampaignDesignerVertexData
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public CampaignState State { get; set; }
        public string StateDisplayText { get; set; }
    }
}
