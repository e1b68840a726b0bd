/*
 * Reply carrying the id given to the created message.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  public class LyrisCreateMessageResponse : LyrisResponseBase
  {
    public virtual string MessageId { get; set; }
  }
}
