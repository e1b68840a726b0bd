/*
 * Variable channel status; extends the base Name, Active and Ready with an integer Order.
 */
namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public class ActivityFormatVarChannelStatus : ActivityFormatBaseChannelStatus
    {
        #region Public properties
        public int Order { get; set; }
        #endregion
    }
}
