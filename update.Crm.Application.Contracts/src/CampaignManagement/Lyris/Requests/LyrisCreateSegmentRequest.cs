/*
 * Creates a named segment in a mailing list, built from conditions that pair a demographic id with
 * a value.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  using System.Collections.Generic;

  public class LyrisCreateSegmentRequest
  {
    public string Name { get; set; }

    public string MailingListId { get; set; }

    public IList<LyrisSegmentDemographicCondition> Conditions { get; set; }
  }
}
