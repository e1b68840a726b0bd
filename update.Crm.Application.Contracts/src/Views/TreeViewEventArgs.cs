using update.Lib.Contracts.Services;
using update.Crm.Contracts.Events;

namespace update.Crm.Contracts.Views
{
  /// <summary>
  /// EventArgs related to <see cref="ITreeViewBuilder"/> events.
  /// </summary>
  public class TreeViewEventArgs : CommandEventArgs
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TreeViewEventArgs"/> class.
    /// </summary>
    /// <param name="services">The services.</param>
    public TreeViewEventArgs(IServiceLocator services): base(services)
    {
    }

		/// <summary>
		/// Gets or sets the list options.
		/// </summary>
		public BuildTreeViewOptions Options { get; set; }

    /// <summary>
    /// Gets or sets the list results.
    /// [CRMDocs id="WebBasedCrmScripts-OnTreeViewTreeRead"]
    /// </summary>
    public TreeView Results { get; set; }
  }
}
