/*
 * Creates a Lyris mailing list, for which only the name is supplied.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  public class LyrisCreateMailingListRequest
  {
    public string Name { get; set; }
  }
}
