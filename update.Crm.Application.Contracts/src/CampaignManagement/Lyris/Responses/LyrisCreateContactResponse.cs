/*
 * Reply to contact creation, returning the contact's email beside the shared result fields.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Responses
{
  public class LyrisCreateContactResponse : LyrisResponseBase
  {
    public virtual string Email { get; set; }
  }
}
