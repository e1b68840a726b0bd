/*
 * Reply holding the contacts of a segment, plus the shared result and error fields.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  using update.Crm.Contracts.CampaignManagement.Lyris.Responses;

  public class LyrisGetSegmentContactsResponse : LyrisResponseBase
  {
    public LyrisContact[] Contacts { get; set; }
  }
}
