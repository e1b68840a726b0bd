namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  /// <summary>
  /// Object representing a Lyris create contact request.
  /// </summary>
  public class LyrisCreateContactRequest : LyrisCreateOrUpdateContactRequest
  {
  }
}
