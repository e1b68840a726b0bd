/*
 * Base for replies that report success as a bool, together with an error message.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  public abstract class LyrisOperationBaseReply
  {
    public bool Success { get; set; }
    public string ErrorMessage { get; set; }
  }
}
