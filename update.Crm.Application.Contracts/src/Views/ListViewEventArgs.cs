using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts.Services;
using update.Crm.Contracts.Events;

namespace update.Crm.Contracts.Views
{
  /// <summary>
  /// EventArgs related to <see cref="IListViewBuilder"/> events.
  /// </summary>
  public class ListViewEventArgs : CommandEventArgs
	{
    /// <summary>
    /// Initializes a new instance of the <see cref="ListViewEventArgs"/> class.
    /// </summary>
    /// <param name="services">The services.</param>
    public ListViewEventArgs(IServiceLocator services): base(services)
    {
    }

    /// <summary>
    /// Gets or sets the list options.
    /// </summary>
    public BuildListViewOptions Options { get; set; }

    /// <summary>
    /// Gets or sets the list results.
    /// [CRMDocs id="WebBasedCrmScripts-OnListViewRead"]
    /// </summary>
    public ListView Results { get; set; }
  }
}
