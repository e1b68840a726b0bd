/*
 * Per-channel execution summary listed in MarketingActivityVertexData.ChannelInfos: the channel
 * name, its target group entity count and whether it is ready.
 */
namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public class ActivityExecutionChannelInfo
    {
        #region Public properties
        public string Name { get; set; }
        public int TargetGroupEntities { get; set; }
        public bool IsReady { get; set; }
        #endregion
    }
}
