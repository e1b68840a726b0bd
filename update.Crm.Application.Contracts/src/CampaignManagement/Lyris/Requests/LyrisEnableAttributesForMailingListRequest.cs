/*
 * Lists the demographic ids to enable on the given mailing list.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  public class LyrisEnableAttributesForMailingListRequest
  {
    public string MailingListId { get; set; }

    public string[] DemographicIdsToBeEnabled { get; set; }
  }
}
