/*
 * Updates an existing demographic, found by its Lyris id, with a new type, name, enabled flag and
 * option list.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  public class LyrisUpdateEnumeratedDemographicRequest
  {
    public string IdInLyris { get; set; }

    public LyrisDemographicType DemographicType { get; set; }

    public string[] Options { get; set; }

    /// <summary>Gets or sets the mailingListId.
    /// <value>
    /// The mailingListId.
    /// </value>
    public string MailingListId { get; set; }

    public string Name { get; set; }

    public bool Enabled { get; set; }

    /// <summary>
    /// Chooses whether Options are added to or removed from the existing list. NonMultiSelect is
    /// used for the other types.
    /// </summary>
    public LyrisMultiSelectDemographicOptionsUpdateType OptionsUpdateType { get; set; }
  }
}
