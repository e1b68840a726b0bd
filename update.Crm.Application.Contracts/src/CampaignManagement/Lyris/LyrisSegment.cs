/*
 * Describes one Lyris segment by its id, name, creation time and URL, as listed in segment
 * replies.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  using System;

  public class LyrisSegment
  {
    public string Id { get; set; }

    public string Name { get; set; }

    public DateTime CreateDate { get; set; }

    public string Url { get; set; }
  }
}
