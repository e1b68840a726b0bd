/*
 * Reply listing mailing lists, using the enum result of the shared response base.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  using System.Collections.Generic;

  public class LyrisGetMailingListsResponse : LyrisResponseBase
  {
    public IList<LyrisMailingList> MailingLists { get; set; }
  }
}
