/*
 * Lists reps, each pairing a rep id stored as a string with a collection of group strings.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts.Services
{
  public class RepsWithGroups
  {
    public IEnumerable<RepWithGroups> Reps { get; set; }
  }

  public class RepWithGroups
  {
    public string RepId { get; set; }

    public ICollection<string> Groups { get; set; }
  }

}
