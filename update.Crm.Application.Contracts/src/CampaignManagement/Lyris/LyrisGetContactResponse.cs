/*
 * Reply to a contact lookup. ContactFound says whether Contact carries a match, beside the shared
 * result fields.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  using update.Crm.Contracts.CampaignManagement.Lyris.Responses;

  public class LyrisGetContactResponse : LyrisResponseBase
  {
    public bool ContactFound { get; set; }

    public LyrisContact Contact { get; set; }
  }
}
