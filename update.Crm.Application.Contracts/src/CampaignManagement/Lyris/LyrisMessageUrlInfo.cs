/*
 * Pairs a message id string with that message's URL.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class LyrisMessageUrlInfo
    {
        public string Id { get; set; }

        public string Url { get; set; }
    }
}
