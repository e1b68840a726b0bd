/*
 * Reply listing mailing lists, with the shared Success flag and error message.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  using System.Collections.Generic;

  public class LyrisGetMailingListsReply : LyrisOperationBaseReply
  {
    public IList<LyrisMailingList> MailingLists { get; set; }
  }
}
