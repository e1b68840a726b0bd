/*
 * Plain data holder that describes a unit by type, name and sub-name, its parent unit the same
 * way, and a configuration id.
 */
using System;

using update.Configuration.Contracts;

namespace update.Configuration.Designer
{
  public class PackageContext
  {
    public UnitType UnitType { get; set; }
    public string Name { get; set; }
    public string SubName { get; set; }
    public string ParentUnitType { get; set; }
    public string ParentName { get; set; }
    public string ParentSubName { get; set; }
    public Int32 ConfigId { get; set; }
  }
}
