/*
 * Pairs an info area field with a Lyris demographic id. Mapping validation reports empty or
 * duplicate pairs.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  using System.Collections.Generic;

  public class LyrisDemographicMapping
  {
    public int FieldId { get; set; }

    public string InfoAreaId { get; set; }

    public string DemographicId { get; set; }
    public IList<LyrisDemographic> PotentialMappings { get; set; }
  }
}
