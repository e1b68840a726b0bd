/*
 * Options for calculating campaign statistics, naming the campaign and response table captions.
 */
namespace update.Crm.Contracts.Services
{
    public class CampaignCalculateStatisticOptions
    {
        public CampaignCalculateStatisticOptions()
        {
            // Defaults to true, so callers must clear it to include responses that are not leaves.
            this.LeafResponsesOnly = true;
        }

        public bool LeafResponsesOnly { get; set; }
        public string CampaignTableCaptionName { get; set; }
        public string ResponseTableCaptionName { get; set; }
    }
}
