/*
 * Renames a mailing list by its id and sets its sender name and sender email address.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  public class LyrisUpdateMailingListRequest
  {
    public string Name { get; set; }

    public string MailingListId { get; set; }

    public string FromName { get; set; }

    public string FromEmail { get; set; }
  }
}
