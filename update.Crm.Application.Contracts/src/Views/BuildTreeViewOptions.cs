using System.Diagnostics.CodeAnalysis;
using update.Configuration.Contracts;

namespace update.Crm.Contracts.Views
{
  /// <summary>
	/// A tree that shows elements in a hierarchical view
	/// Say for instance that a company has is a subcompany of another company, we 
	/// can show this structure.
	/// 
	/// A tree view can be lazy-loaded, meaning that not all elements are expanded, but
	/// the user expands them on demand.
	/// 
	/// There are several ways to build trees.
	/// </summary>
  public class BuildTreeViewOptions
	{
    /// <summary>
    /// Initializes a new instance of the <see cref="BuildTreeViewOptions"/> class.
    /// </summary>
		public BuildTreeViewOptions()
		{
			// Defaults limit tree recursion to 10 levels and include the tree itself.
			MaxRecursionDepth = 10;
			IncludeTree = true;
		}


	  /// <summary>
    /// Gets or sets the maximum recursion depth.
    /// </summary>
	  /// <value>The maximum recursion depth.</value>
    public int MaxRecursionDepth { get; set; }


    /// <summary>
    /// Gets or sets the name of the tree view.
    /// </summary>
    public string TreeViewName { get; set; }

    /// <summary>
    /// Gets or sets the tree view. If not set, it shows the treeView selected by <see cref="TreeViewName"/>.
    /// </summary>
    /// <value>The tree view.</value>
    public Configuration.Contracts.TreeView TreeView { get; set; }
    
    /// <summary>
    /// Gets or sets the UID.
    /// </summary>
    public RecordUid Uid { get; set; }

    /// <summary>
    /// Gets or sets the link record UID. Not to be confused with <see cref="Uid"/> 
    /// </summary>
    public LinkRecordUid Link { get; set; }

    /// <summary>
    /// Gets or sets the name of the link relation.
    /// </summary>
    public string LinkName { get; set; }


    /// <summary>
    /// Gets or sets a value indicating whether to include the tree.
    /// If not, only the value and breadcrumb trail are returned.
    /// </summary>
    public bool IncludeTree { get; set; }

        
    /// <summary>
    /// Gets or sets the state of the process that is executing the operation.
    /// </summary>
    public ProcessState ProcessState { get; set; }

	  /// <summary>
    /// Gets or sets a value indicating whether to walk up to root record
    /// 
    /// The caption is used to get a <see cref="TableCaption"/>, which contains the uid of the root tree.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "WalkUp")]

	  public bool WalkUpToRootRecord { get; set; }

    /// <summary>
    /// Gets or sets the item factory.
    /// </summary>
    public IRecordTreeBuilderItemFactory ItemFactory { get; set; }
  }
}
