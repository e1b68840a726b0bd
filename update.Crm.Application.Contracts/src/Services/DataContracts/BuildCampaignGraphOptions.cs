/*
 * Graph variant of the tree options. Its constructor runs after the base constructor, so these
 * graph caption names replace the ones set there.
 */
namespace update.Crm.Contracts.Services.DataContracts
{
    public class BuildCampaignGraphOptions : BuildCampaignTreeOptions
    {
        public BuildCampaignGraphOptions()
        {
            CampaignTableCaptionName = "CM.Graph";
            ActivityTableCaptionName = "AK.Graph";
            ActivityResponseTableCaptionName = "AN.Graph";
        }
    }
}
