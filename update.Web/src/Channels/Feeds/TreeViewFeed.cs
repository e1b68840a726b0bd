using System;
using System.Collections.Generic;

using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Exceptions;
using update.Configuration.Extensions;
using update.Configuration.Web.Extensions;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Views;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Collections;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using update.Web.Extensions;
using TreeView = update.Crm.Contracts.Views.TreeView;

namespace update.Web.Channels.Feeds
{
  /// <summary>
  /// Provides a <see cref="IChannelFeed">channel feed</see> for <see cref="TreeView">tree view items</see>.
  /// </summary>
  public class TreeViewFeed : IChannelFeed
  {
    private readonly IConfigurationSession _configSession;

    /// <summary>
    /// Built per call to Feed when HeaderName is set and cleared at its end, so it never carries
    /// headers from one feed into the next.
    /// </summary>
    private IDictionary<string, string> _headerByExpandName;

    /// <summary>
    /// Initializes a new instance of the <see cref="TreeViewFeed"/> class.
    /// </summary>
    /// <param name="services">The service locator.</param>
    public TreeViewFeed(
      [NotNull] IServiceLocator services)
    {
      if (services == null)
      {
        throw new ArgumentNullException("services");
      }

      _configSession = services.Get<IConfigurationSession>();
    }

    /// <summary>
    /// Gets or sets the tree view.
    /// </summary>
    /// <value>The tree view.</value>
    public TreeView View { get; set; }

    /// <summary>
    /// Gets or sets the name of the unit that represents header name to be used when adding tree menu's <see cref="Expand"> expand unit</see> to <see cref="Header"/>.
    /// </summary>
    /// <value>The name of header unit to be used during cross junction resolvation.</value>
    public string HeaderName { get; set; }

    /// <summary>
    /// Feeds the specified tree view items to the channel writer.
    /// </summary>
    /// <param name="writer">The writer.</param>
    public void Feed(IChannelWriter writer)
    {
      if (writer == null)
      {
        throw new ArgumentNullException("writer");
      }

      TreeView view = View;

      if (view == null)
      {
        throw new InvalidOperationException("Failed to feed tree view configuration! Property 'View' must be set.");
      }

      // Build headers per expands dictionary if Header name has been specified.
      if (!string.IsNullOrEmpty(HeaderName))
      {
        // Must run before nodes are fed, because FeedNode reads the dictionary to decide whether
        // to add header names.
        BuildHeadersDictionary();
      }

      writer.WriteElementStart("treeView");

      if (view.Uid.IsValid)
      {
        view.Uid.Feed(writer);
      }

      // The records below the root record, when the tree was built (IncludeTree).
      if (view.Tree != null && view.Tree.Root != null)
      {
        FeedTreeNode(writer, view.Tree.Root, "tree");
      }

      if (view.SelectedUid.IsValid)
      {
        view.SelectedUid.Feed(writer, "selectedUid");
      }

      FeedPathToRoot(writer);

      FeedTreeViewConfiguration(writer);

      writer.WriteElementEnd();

      // Reset so a later feed without HeaderName does not reuse headers resolved for an earlier
      // one.
      _headerByExpandName = null;
    }

    private void FeedPathToRoot(IChannelWriter writer)
    {
      IList<TableCaptionResultItem> tableCaptions = View.PathToRoot;

      // A null path writes no pathToRoot array at all, whereas an empty list writes an empty
      // array.
      if (tableCaptions == null)
        return;

      writer.WriteArrayStart("pathToRoot");

      foreach (TableCaptionResultItem tableCaption in tableCaptions)
      {
        tableCaption.Feed(writer);
      }

      writer.WriteArrayEnd();
    }

    /// <summary>
    /// A record item writes its uid and label, a node configuration item its node id only; the children follow.
    /// </summary>
    private static void FeedTreeNode(IChannelWriter writer, ITreeNode<ITreeItem> treeNode, string elementName)
    {
      writer.WriteElementStart(elementName);
      writer.Write("nodeId", treeNode.Item.NodeConfiguration.Id);
      var record = treeNode.Item as RecordTreeItem;
      if (record != null)
      {
        record.Uid.Feed(writer);
        writer.WriteIfNotNull("label", record.Label);
      }

      if (treeNode.Children.Count > 0)
      {
        writer.WriteArrayStart("children");
        foreach (ITreeNode<ITreeItem> child in treeNode.Children)
        {
          FeedTreeNode(writer, child, "node");
        }
        writer.WriteArrayEnd();
      }

      writer.WriteElementEnd();
    }

    private void FeedTreeViewConfiguration(IChannelWriter writer)
    {
      // The configuration is not checked for null, so a view without one throws here after the
      // treeView element has been opened.
      global::update.Configuration.Contracts.TreeView treeView = View.TreeViewConfiguration;

      writer.WriteElementStart("treeViewConfiguration");

      // Feed tree view configuration properties
      writer.Write("infoAreaId", treeView.InfoAreaId);
      writer.Write("treeViewName", treeView.Name);
      writer.Write("configurationId", treeView.ConfigurationId);
      writer.Write("description", treeView.Description);

      // Feed nodes
      if (treeView.Nodes != null)
      {
        writer.WriteArrayStart("nodes");
        foreach (TreeViewNode node in treeView.Nodes)
        {
          FeedNode(writer, node);
        }
        writer.WriteArrayEnd();
      }

      // Feed attributes
      if (treeView.AttributeList != null)
      {
        treeView.AttributeList.FeedAttributes(writer);
      }
      
      writer.WriteElementEnd();
    }

    private void FeedNode(IChannelWriter writer, TreeViewNode node)
    {
      if (node == null)
        throw new ArgumentNullException("node");

      writer.WriteElementStart("node");

      // Feed mandatory node information
      writer.Write("id", node.Id);
      writer.Write("infoAreaId", node.InfoAreaId);
      writer.Write("parentId", node.ParentId);
      writer.Write("maxRows", node.MaxRows);
      writer.Write("linkId", node.LinkId);

      // Table caption
      string imageName = null;
      // Falls back to the info area id as the caption name when the node names no table caption.
      string tableCaptionName = !string.IsNullOrEmpty(node.TableCaptionName) ? node.TableCaptionName : node.InfoAreaId;
      TableCaption tableCaption;
      try
      {
        // A missing caption unit only means the node gets no image; the exception is swallowed so
        // one bad node does not stop the whole feed.
        tableCaption = _configSession.GetUnit<TableCaption>(tableCaptionName);
        if (tableCaption != null && tableCaption.Image != null)
        {
          imageName = tableCaption.Image.Name;
        }
      }
      catch (ConfigurationUnitNotFoundException)
      {
        // If the table caption is not found we want it to be null pointer.
      }

      // Label of the node used as the text over the image in the Button selector.
      writer.WriteIfNotNull("menuName", node.MenuName);

      // Image of the button
      writer.WriteIfNotNull("imageName", imageName);

      // Header or second level of the Button selector
      writer.WriteIfNotNull("rootMenuLabel", node.RootMenuName);

      writer.WriteIfNotNull("tableCaptionName", node.TableCaptionName);

      // Sort
      writer.WriteIfNotNull("sortInfo", node.SortInfo);
      
      writer.WriteIfNotNull("relationName", node.RelationName);

      // Default caption used in the query case mode.
      writer.WriteIfNotNull("label", node.Label);

      // Expand
      writer.WriteIfNotEmpty("expandName", node.ExpandName);

      // Filter
      writer.WriteIfNotEmpty("filterName", node.FilterName);

      writer.WriteIfNotEmpty("filterNameInfoArea", node.FilterNameInfoArea);

      // Field group
      writer.WriteIfNotEmpty("fieldGroupName", node.FieldGroupName);

      writer.WriteIfNotEmpty("searchAndListName", node.SearchAndListName);

      writer.WriteIfNotEmpty("recordWidget", node.RecordWidget);

      writer.WriteIfNotEmpty("infoAreaWidget", node.InfoAreaWidget);

      writer.WriteIfNotEmpty("recordFormName", node.RecordFormName);

      writer.WriteIfNotEmpty("infoAreaFormName", node.InfoAreaFormName);

      // State is written as its integer value and omitted entirely for the default state.
      if (node.State != ProcessState.Default)
      {
        writer.Write("state", (int)node.State);
      }
      
      FeedTableFlags(writer, node.Flags);

      string header;
      // Header data is written only when the dictionary was built and resolved a header group for
      // this node's expand; the header name itself comes from the feed, not the node.
      if (_headerByExpandName != null && !string.IsNullOrEmpty(node.ExpandName) && _headerByExpandName.TryGetValue(node.ExpandName, out header) && header != null)
      {
        writer.Write("headerName", HeaderName);
        writer.Write("headerGroupName", header);
      }
      
      writer.WriteElementEnd();
    }

    /// <summary>
    /// Each set bit is written as its own true flag for convenience, and the raw flags value is
    /// always written too so nothing is lost for bits not named here.
    /// </summary>
    private static void FeedTableFlags(IChannelWriter writer, int flags)
    {
      if ((flags & (int)TableFlags.CheckRecords) != 0)
      {
        writer.Write("checkRecords", true);
      }

      if ((flags & (int)TableFlags.CompanyRelated) != 0)
      {
        writer.Write("companyRelated", true);
      }

      if ((flags & (int)TableFlags.DisplayRecordCount) != 0)
      {
        writer.Write("displayCount", true);
      }

      if ((flags & (int)TableFlags.Expand) != 0)
      {
        writer.Write("expand", true);
      }

      if ((flags & (int)TableFlags.ExpandRecords) != 0)
      {
        writer.Write("expandRecords", true);
      }

      if ((flags & (int)TableFlags.Hide) != 0)
      {
        writer.Write("hide", true);
      }

      if ((flags & (int)TableFlags.HideRecords) != 0)
      {
        writer.Write("hideRecord", true);
      }

      if ((flags & (int)TableFlags.NoRecords) != 0)
      {
        writer.Write("noRecords", true);
      }

      if ((flags & (int)TableFlags.ReadOnly) != 0)
      {
        writer.Write("readOnly", true);
      }

      if ((flags & (int)TableFlags.DisableTweaks) != 0)
      {
        writer.Write("disableTweaks", true);
      }

      if ((flags & (int)TableFlags.HideWithoutChildren) != 0)
      {
        writer.Write("hideWithoutChildren", true);
      }

      writer.Write("flags", flags);
    }

    /// <summary>
    /// Builds <see cref="Header"/> header units dictionary by <see cref="Expand"/> expand names.
    /// </summary>
    /// <remarks>
    /// Build header dictionary by expand because it allows tree menu feed to selectively add <see cref="Header"/> units to Tree Menus based on whether expand provides Header with HeaderGroupName.
    /// </remarks>
    private void BuildHeadersDictionary()
    {
      // Each distinct expand name is resolved once; later nodes with the same expand reuse the
      // first result or are skipped if it found nothing.
      _headerByExpandName = new Dictionary<string, string>();

      TreeViewNode[] nodes = View.TreeViewConfiguration.Nodes;

      if (nodes == null)
      {
        return;
      }

      IExpandService expands = _configSession.GetUnitService<IExpandService>();
      IHeaderService headers = _configSession.GetUnitService<IHeaderService>();

      foreach (TreeViewNode node in nodes)
      {
        // Attempts to resolve Header with HeaderGroupName provided by Expand with node's ExpandName.
        if (!string.IsNullOrEmpty(node.ExpandName) && !_headerByExpandName.ContainsKey(node.ExpandName))
        {
          string headerGroupName = null;

          Expand expand = expands.GetUnit(node.ExpandName);

          // Add node's expand associated with HeaderName if it actually exists.
          if (expand != null && !string.IsNullOrEmpty(expand.HeaderGroupName) && headers.HasUnit(expand.HeaderGroupName, HeaderName))
          {
            headerGroupName = expand.HeaderGroupName;
          }

          if (headerGroupName != null)
          {
            _headerByExpandName.Add(node.ExpandName, headerGroupName);
          }
        }
      }
    }
  }
}
