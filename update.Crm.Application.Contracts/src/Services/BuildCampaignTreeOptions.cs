/*
 * Holds a link name and three table caption names as strings; unset values stay null.
 */
namespace update.Crm.Contracts.Services
{
    public class BuildCampaignTreeOptions
    {
        public string LinkName { get; set; }
        public string CampaignTableCaptionName { get; set; }
        public string ActivityTableCaptionName { get; set; }
        public string ActivityResponseTableCaptionName { get; set; }
    }
}
