/*
 * Base for Lyris responses, holding a Success, ContactExists or Error result plus error text.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  public class LyrisResponseBase
  {
    public virtual LyrisApiCallResult Result { get; set; }

    public virtual string ErrorMessage { get; set; }
  }
}
