/*
 * Reply holding a single flag that tells whether the checked records belong to the same campaign.
 */
namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public class BelongToSameCampaignInfo
    {
        #region Public properties
        public bool SameCampaign { get; set; }
        #endregion
    }
}
