/*
 * Holds one node of a configuration hierarchy, linked upward through Parent. Its explicit
 * interface members hand back the same Parent and Id, so one object serves as both a config-id
 * hierarchy and a config-and-vertical hierarchy.
 */
namespace update.Configuration.Designer
{
  public class ConfigData : Contracts.IConfigAndVerticalIdHierarchy
  {
    public int VerticalId { get; set; }
    public int Id { get; set; }
    public int ParentId { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public ConfigData Parent { get; set; }
    public int OfflineId { get; set; }
    Contracts.IConfigIdHierarchy Contracts.IConfigIdHierarchy.Parent { get { return Parent; } }
    Contracts.IConfigAndVerticalIdHierarchy Contracts.IConfigAndVerticalIdHierarchy.Parent { get { return Parent; } }
    /// <summary>
    /// ConfigId is always Id. ParentId and Parent are set separately and are not checked against
    /// each other.
    /// </summary>
    public int ConfigId { get { return Id; } }
    int Contracts.IConfigId.ConfigId { get { return Id; } }
  }
}
