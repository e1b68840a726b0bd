/*
 * Describes one Lyris mailing list by its name, id and URL.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  public class LyrisMailingList
  {
    public string Name { get; set; }
    public string Id { get; set; }
    public string Url { get; set; }
  }
}
