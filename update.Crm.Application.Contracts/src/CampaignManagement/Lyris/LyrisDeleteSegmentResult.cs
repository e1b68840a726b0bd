/*
 * Two-way outcome of a segment delete, either success or error.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  public enum LyrisDeleteSegmentResult
  {
    Success,
    Error
  }
}
