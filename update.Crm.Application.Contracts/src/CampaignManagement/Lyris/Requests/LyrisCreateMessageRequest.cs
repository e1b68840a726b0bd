/*
 * Message creation request, whose fields all come from the shared message request base.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  public class LyrisCreateMessageRequest : LyrisMessageRequestBase
  {
  }
}
