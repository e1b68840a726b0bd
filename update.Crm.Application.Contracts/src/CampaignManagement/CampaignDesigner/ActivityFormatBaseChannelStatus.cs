/*
 * Abstract shape shared by both channel status kinds: a channel name plus Active and Ready flags.
 */
namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public abstract class ActivityFormatBaseChannelStatus
    {
        #region Public properties
        public string Name { get; set; }
        public bool Active { get; set; }
        public bool Ready { get; set; }
        #endregion
    }
}
