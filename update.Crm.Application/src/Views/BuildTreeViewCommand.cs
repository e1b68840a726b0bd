/*
 * Resolves a record and a TreeView unit, lets event handlers adjust or stop the result, then
 * optionally walks up the record's parent chain and builds a tree of configuration and record
 * nodes. Execute fixes the order: options check, record uid, unit lookup, PreExecute, path and
 * tree, then PostExecute. BuildTree picks the root node and calls AddChildren. AddChildren
 * recurses once per found record with a depth counter, putting one config node per child unit node
 * and the record nodes beneath it. RecordItem labels every record node with a table caption, using
 * the node's named caption when one is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.BusinessObjects;
using update.Crm.Configuration;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Views;
using update.Crm.Extensions;
using update.Crm.Lib;
using update.Lib.Collections;
using update.Lib.Contracts;
using update.Lib.Contracts.Collections;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using TreeView = update.Crm.Contracts.Views.TreeView;
using TreeViewUnit = update.Configuration.Contracts.TreeView;

namespace update.Crm.Views
{
    /// <summary>
    /// Builds a tree view of a record: the TreeView unit (given, named, or the one of the record's info area), the path
    /// from the record up to its root record (through its "$Parent" links in its own info area) when asked, and the tree
    /// below the root record: each node of the unit under its parent node holds the records of its info area that are
    /// linked to the parent's record (at most MaxRows of them, those that pass its filter), down to MaxRecursionDepth.
    /// </summary>
    internal sealed class BuildTreeViewCommand : IBuildTreeViewCommand
    {
        private readonly IServiceLocator _services;

        public BuildTreeViewCommand(IServiceLocator services)
        {
            _services = services;
        }

        public BuildTreeViewOptions Options { get; set; }

        public TreeView Results { get; private set; }

        public event EventHandler<TreeViewEventArgs> PreExecute;

        public event EventHandler<TreeViewEventArgs> PostExecute;

        void ICommand.Execute()
        {
            Execute();
        }

        public TreeView Execute()
        {
            BuildTreeViewOptions options = Options;
            if (options == null)
            {
                throw new InvalidOperationException("Failed to build tree view! Missing options.");
            }

            // Uid takes precedence. Link is converted to a RecordUid only when Uid is invalid.
            RecordUid uid = options.Uid.IsValid ? options.Uid : options.Link != null ? (RecordUid)options.Link : RecordUid.Invalid;
            if (!uid.IsValid)
            {
                throw new ArgumentException("Failed to build tree view! A valid record uid must be specified.");
            }

            TreeViewUnit unit = options.TreeView;
            if (unit == null && !string.IsNullOrEmpty(options.TreeViewName))
            {
                unit = _services.Get<IConfigurationSession>().GetUnit<TreeViewUnit>(options.TreeViewName);
            }
            // TreeViewTools is asked only when neither the given unit nor the named lookup
            // produced one.
            unit = unit ?? TreeViewTools.GetTreeViewConfiguration(_services, uid, options.TreeViewName);

            // The initial results already carry the unit and the selected record, so an early
            // return by a handler keeps them.
            var args = new TreeViewEventArgs(_services) { Options = options, Results = new TreeView { TreeViewConfiguration = unit, SelectedUid = uid, Uid = uid } };
            if (PreExecute != null)
            {
                PreExecute(this, args);
            }
            // Abort throws. Any flow other than Continue returns the handler's results without a
            // path or tree.
            if (args.ControlFlow == EventControlFlow.Abort)
            {
                throw new OperationAbortedException("Failed to build tree view! The operation has been aborted by a 'PreExecute' event handler.");
            }

            // Results is taken from args, so a PreExecute handler may replace the whole TreeView
            // object.
            Results = args.Results;
            if (args.ControlFlow != EventControlFlow.Continue)
            {
                return Results;
            }

            // The path is computed even when WalkUpToRootRecord is off. It is never empty because
            // it starts with the record itself.
            IList<RecordUid> path = PathToRoot(uid);
            if (options.WalkUpToRootRecord)
            {
                // The last entry is the root, so the tree is built from it, and the captions of
                // PathToRoot are listed root first.
                Results.Uid = path[path.Count - 1];
                Results.PathToRoot = path.Reverse().Select(p => TableCaptionTools.Build(_services, p)).ToList();
            }
            if (options.IncludeTree)
            {
                // The unit and record come from Results, so a PreExecute handler that changed
                // TreeViewConfiguration or Uid affects the tree.
                Results.Tree = BuildTree(Results.TreeViewConfiguration, Results.Uid, options);
            }

            args.Results = Results;
            if (PostExecute != null)
            {
                PostExecute(this, args);
            }
            // Abort in PostExecute throws even though the tree has already been built.
            if (args.ControlFlow == EventControlFlow.Abort)
            {
                throw new OperationAbortedException("Failed to build tree view! The operation has been aborted by a 'PostExecute' event handler.");
            }
            return Results;
        }

        /// <summary>The record and its parents in its own info area, the root last; a record met twice ends it.</summary>
        private IList<RecordUid> PathToRoot(RecordUid uid)
        {
            var path = new List<RecordUid>();
            IBusinessObject current = new BusinessObject(_services, uid.InfoAreaId) { Uid = uid };
            // Stops at a missing parent, at a parent in another info area, or at a uid already
            // seen, so cyclic parent links end. For example, A→B→A gives [A, B].
            while (current != null && current.Uid.InfoAreaId == uid.InfoAreaId && !path.Contains(current.Uid))
            {
                path.Add(current.Uid);
                current = current.GetLinkedBusinessObject("$Parent");
            }
            return path;
        }

        private ITree<ITreeItem> BuildTree(TreeViewUnit unit, RecordUid root, BuildTreeViewOptions options)
        {
            var tree = new Tree<ITreeItem>();
            // The unit's declared root node wins. Otherwise the first node with no parent is used.
            TreeViewNode rootNode = unit.GetRootNode()
                ?? (unit.Nodes ?? new TreeViewNode[0]).FirstOrDefault(n => unit.GetParent(n) == null);
            if (rootNode == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to build tree view! The tree view '{0}' has no root node.", unit.Name));
            }
            tree.Root = tree.CreateNode(RecordItem(options, root, rootNode));
            // The root record is depth 0, and records of its child nodes start at depth 1.
            AddChildren(tree.Root, unit, rootNode, root, options, 1);
            return tree;
        }

        private void AddChildren(ITreeNode<ITreeItem> parent, TreeViewUnit unit, TreeViewNode node, RecordUid record, BuildTreeViewOptions options, int depth)
        {
            // Depth counts record levels below the root. With MaxRecursionDepth 2, records of the
            // root's child nodes (depth 1) and their children (depth 2) are added, but nothing
            // lower. With 0 or less, only the root remains.
            if (depth > options.MaxRecursionDepth)
            {
                return;
            }
            foreach (TreeViewNode child in unit.GetChildren(node))
            {
                // A config node is added for every child unit node, even when no records are found
                // under it.
                ConfigTreeItem configItem = options.ItemFactory != null ? options.ItemFactory.CreateConfigItem() : new ConfigTreeItem();
                configItem.NodeConfiguration = child;
                ITreeNode<ITreeItem> configNode = parent.Tree.CreateNode(configItem);
                parent.AddChild(configNode);

                string infoAreaId = unit.GetInfoAreaWithReplacedSpecialToken(child);
                // Records are found in the child node's info area (after special tokens are
                // replaced) through their link to the parent record by the child's LinkId.
                IFindCommand find = _services.GetInfoAreaService(infoAreaId).CreateCommand<IFindCommand>().LinkedTo(record.AsLink(child.LinkId));
                if (!string.IsNullOrEmpty(child.FilterName))
                {
                    // A filter name with no matching unit is skipped, leaving the query
                    // unfiltered.
                    update.Configuration.Contracts.Filter filter = _services.Get<IConfigurationSession>().GetUnit<update.Configuration.Contracts.Filter>(child.FilterName);
                    if (filter != null)
                    {
                        find.Where(QueryDefinitionAdapter.ToQueryCommand(_services, filter).Statement.Root.Filter);
                    }
                }
                // A MaxRows of 0 or less means no limit.
                if (child.MaxRows > 0)
                {
                    find.LimitTo(child.MaxRows);
                }
                foreach (IBusinessObject bo in find.Execute())
                {
                    ITreeNode<ITreeItem> recordNode = parent.Tree.CreateNode(RecordItem(options, bo.Uid, child));
                    configNode.AddChild(recordNode);
                    // The child unit node becomes the parent node of the recursion, so a record's
                    // subtree follows that node's children in the unit.
                    AddChildren(recordNode, unit, child, bo.Uid, options, depth + 1);
                }
            }
        }

        private RecordTreeItem RecordItem(BuildTreeViewOptions options, RecordUid uid, TreeViewNode node)
        {
            RecordTreeItem item = options.ItemFactory != null ? options.ItemFactory.CreateRecordItem() : new RecordTreeItem();
            item.Uid = uid;
            item.NodeConfiguration = node;
            // An empty TableCaptionName passes no caption names, which leaves the choice of
            // caption to TableCaptionTools.
            TableCaptionResultItem caption = TableCaptionTools.Build(_services, uid, string.IsNullOrEmpty(node.TableCaptionName) ? new string[0] : new[] { node.TableCaptionName });
            item.Label = caption.Text;
            return item;
        }
    }
}
