/*
 * Empty request, because listing mailing lists takes no parameters.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  public class LyrisGetMailingListsRequest
  {
  }
}
