/*
 * Two-way outcome of fetching segment contacts, either success or error.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  public enum LyrisGetSegmentContactsResult
  {
    Success,
    Error
  }
}
