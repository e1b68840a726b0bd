/*
 * Looks up one contact by email address within a given mailing list.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  public class LyrisGetContactRequest
  {
    public string Email { get; set; }
    public string MailingListId { get; set; }
  }
}
