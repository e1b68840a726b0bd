using update.Configuration.Contracts;

namespace update.Crm.Contracts.Views
{
  /// <summary>
  /// config tree item
  /// </summary>
  public class ConfigTreeItem: ITreeItem
	{
    /// <summary>Gets or sets the node configuration.</summary>
    /// <value>The node configuration.</value>
    public TreeViewNode NodeConfiguration { get; set; }
	}
}
