/*
 * States a Lyris contact can have, used by the contact update requests.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  public enum LyrisContactState
  {
    Active,
    Bounced,
    Unsubscribed,
    Trashed
  }
}
