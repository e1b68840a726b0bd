/*
 * Fixed channel status; adds no members to ActivityFormatBaseChannelStatus and serves only as a
 * distinct type.
 */
namespace update.Crm.Contracts.CampaignManagement.CampaignDesigner
{
    public class ActivityFormatFixedChannelStatus : ActivityFormatBaseChannelStatus
    {}
}
