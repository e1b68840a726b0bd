/*
 * Reply with one mailing list, built on the shared Success flag and ErrorMessage.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  public class LyrisGetMailingListByIdReply : LyrisOperationBaseReply
  {
    public LyrisMailingList MailingList { get; set; }
  }
}
