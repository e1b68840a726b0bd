/*
 * Wraps a sequence of resource utilization items in one response object.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts.Services
{
  public class ResourceUtilization
  {
    public IEnumerable<ResourceUtilizationItem> Items { get; set; }
  }
}
