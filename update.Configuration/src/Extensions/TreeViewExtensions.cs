/*
 * Serializes a tree view and its nodes to XML, and offers helpers for walking and pruning the node
 * list by id. Nodes form a tree through ParentId, which points at another node's Id. The root has
 * both Id and ParentId 0, so it points at itself, and GetParent, GetChildren, ForAllChildrenOf and
 * the special-token lookup each guard against that. Serialization also writes an image name for
 * each node, taken from the table caption found for the node's caption name or info area.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Linq;

using update.Configuration.Contracts;
using update.Configuration.Entities;
using update.Lib.Extensions;

using TableCaption = update.Configuration.Entities.TableCaption;
using TreeView = update.Configuration.Contracts.TreeView;
using TreeViewNode = update.Configuration.Contracts.TreeViewNode;

#endregion

namespace update.Configuration.Extensions
{
    public static class TreeViewExtensions
    {
        /// <summary>
        /// Shared lookup options that let GetImageName find a table caption in this configuration
        /// or a parent one.
        /// </summary>
        private static readonly EntityLookupOptions<TableCaption> _defaultTableCaptionLookupOptions = new EntityLookupOptions<TableCaption>(EntityLookupScope.ThisOrParentConfiguration);

        /// <summary>
        /// Writes attributes onto the element the caller has already opened, so it must run before
        /// any content is written there, because XML attributes cannot follow child elements.
        /// </summary>
        public static void WriteXml(this TreeView treeView, IConfiguration config, XmlWriter writer)
        {
            writer.WriteAttributeString("TreeViewName", treeView.Name);
            writer.WriteAttributeString("TreeViewId", XmlConvert.ToString(treeView.UnitId));
            if (string.IsNullOrEmpty(treeView.InfoAreaId) == false)
                writer.WriteElementString("InfoArea", treeView.InfoAreaId);

            // The TreeNodes wrapper is left out entirely when there are no nodes. Each node gets
            // its own TreeNode element, opened here so that the private overload can add
            // attributes to it.
            if (treeView.Nodes != null && treeView.Nodes.Length > 0)
            {
                writer.WriteStartElement("TreeNodes");
                foreach (var node in treeView.Nodes)
                {
                    writer.WriteStartElement("TreeNode");
                    WriteXml(config, writer, node);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            if (treeView.AttributeList != null)
                treeView.AttributeList.WriteXml(writer);
        }

        /// <summary>
        /// The same attributes-first rule applies: NodeId and ParentNodeId are written before any
        /// child element. Optional elements appear only when set, so readers must treat a missing
        /// element as the default.
        /// </summary>
        private static void WriteXml(IConfiguration config, XmlWriter writer, TreeViewNode node)
        {
            writer.WriteAttributeString("NodeId", XmlConvert.ToString(node.Id));
            // A negative ParentId leaves ParentNodeId out, while the root's ParentId of 0 is still
            // written.
            if (node.ParentId >= 0)
                writer.WriteAttributeString("ParentNodeId", XmlConvert.ToString(node.ParentId));

            writer.WriteElementString("InfoArea", node.InfoAreaId);
            // Enabled is the unwritten default, and any other state is written by its enum name.
            if (node.State != ProcessState.Enabled)
            {
                writer.WriteElementString("State", node.State.ToString());
            }
            if (node.Label != null && string.IsNullOrEmpty(node.Label.Text) == false)
                writer.WriteElementString("Label", node.Label.Text);
            if (string.IsNullOrEmpty(node.ExpandName) == false)
                writer.WriteElementString("ExpandName", node.ExpandName);
            if (string.IsNullOrEmpty(node.FieldGroupName) == false)
                writer.WriteElementString("FieldGroupName", node.FieldGroupName);
            if (string.IsNullOrEmpty(node.RelationName) == false)
                writer.WriteElementString("RelationName", node.RelationName);
            // Menu names are trimmed and written under MenuLabel and MenuLabelRoot, which differ
            // from the node property names.
            if (string.IsNullOrEmpty(node.MenuName) == false)
                writer.WriteElementString("MenuLabel", node.MenuName.Trim());
            if (string.IsNullOrEmpty(node.RootMenuName) == false)
                writer.WriteElementString("MenuLabelRoot", node.RootMenuName.Trim());
            if (string.IsNullOrEmpty(node.TableCaptionName) == false)
                writer.WriteElementString("TableCaptionName", node.TableCaptionName);

            // A caption lookup runs for every node, so serialization needs a config that
            // GetImageName accepts.
            string imageName = node.GetImageName(config);
            if (string.IsNullOrEmpty(imageName) == false)
                writer.WriteElementString("ImageName", imageName);

            // A MaxRows of zero is written, and only negative values are left out. Flags is left
            // out only when it is 0.
            if (node.MaxRows >= 0)
                writer.WriteElementString("MaxRows", XmlConvert.ToString(node.MaxRows));
            if (node.Flags != 0)
                writer.WriteElementString("Flags", XmlConvert.ToString(node.Flags));
            if (string.IsNullOrEmpty(node.SearchAndListName) == false)
                writer.WriteElementString("SearchAndListName", node.SearchAndListName);
            if (string.IsNullOrEmpty(node.RecordWidget) == false)
                writer.WriteElementString("RecordWidget", node.RecordWidget);
            if (string.IsNullOrEmpty(node.InfoAreaWidget) == false)
                writer.WriteElementString("InfoAreaWidget", node.InfoAreaWidget);
            if (string.IsNullOrEmpty(node.RecordFormName) == false)
                writer.WriteElementString("RecordFormName", node.RecordFormName);
            if (string.IsNullOrEmpty(node.InfoAreaFormName) == false)
                writer.WriteElementString("InfoAreaFormName", node.InfoAreaFormName);
            if (string.IsNullOrEmpty(node.SortInfo) == false)
            {
                // SortInfo is a comma-separated list of field ids, where a leading "d" marks
                // descending order. "12,d5" gives FieldId 12 with no Order, then FieldId 5 with
                // Order Descending. Pieces are written as they are, without trimming.
                var fieldInfos = node.SortInfo.Split(',');
                writer.WriteStartElement("SortInfos");
                foreach (string fieldInfo in fieldInfos)
                {
                    writer.WriteStartElement("SortInfo");
                    if (fieldInfo.StartsWith("d", StringComparison.CurrentCulture))
                    {
                        writer.WriteAttributeString("FieldId", fieldInfo.Substring(1));
                        writer.WriteAttributeString("Order", "Descending");
                    }
                    else
                        writer.WriteAttributeString("FieldId", fieldInfo);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Returns the image of the table caption named by the node's TableCaptionName, or by its
        /// InfoAreaId when that is empty, searching this configuration and its parents.
        /// </summary>
        public static string GetImageName(this TreeViewNode node, IConfiguration config)
        {
            // Requires config to be a Configuration, and this cast sits outside the try below.
            var cfg = (Configuration)config;
            TableCaption tableCaption;
            try
            {
                string tableCaptionName = !string.IsNullOrEmpty(node.TableCaptionName) ? node.TableCaptionName : node.InfoAreaId;
                EntityHierarchy.TryGetByName(cfg, tableCaptionName, _defaultTableCaptionLookupOptions, out tableCaption);
            }
            catch (Exception ex)
            {
                // Errors from the lookup make the method return null, except state-corrupting
                // ones, which are rethrown.
                if (ex.IsCorruptingState())
                    throw;
                return null;
            }
            // The result is also null when no caption was found.
            return tableCaption != null ? tableCaption.ImageName : null;
        }

        /// <summary>
        /// Replaces "#parent" and "#children" with the info area of the nearest ancestor whose id
        /// is not one of these tokens. Any other id, including other "#" ids, comes back unchanged.
        /// </summary>
        public static string GetInfoAreaWithReplacedSpecialToken(this TreeView treeView, TreeViewNode node)
        {
            if (node.InfoAreaId.StartsWith("#", StringComparison.CurrentCulture))
                switch (node.InfoAreaId)
                {
                    case "#parent":
                    case "#children":
                        var parent = treeView.GetParent(node);
                        // The root is its own parent, since its Id and ParentId are both 0.
                        // Comparing with node stops the recursion there, and the token itself is
                        // returned.
                        if (parent != null && parent != node)
                            return treeView.GetInfoAreaWithReplacedSpecialToken(parent);
                        break;
                }
            return node.InfoAreaId;
        }

        /// <summary>
        /// A linear search for the first node whose Id equals node.ParentId. It returns null for a
        /// null view, node or node list, for an empty list, or when no id matches.
        /// </summary>
        public static TreeViewNode GetParent(this TreeView treeView, TreeViewNode node)
        {
            if (treeView == null || node == null || treeView.Nodes == null || treeView.Nodes.Length < 1)
                return null;
            foreach (var parent in treeView.Nodes)
                if (parent.Id == node.ParentId)
                    return parent;
            return null;
        }

        /// <summary>
        /// Runs lazily and yields nothing for null arguments or an empty list. Leaving node itself
        /// out keeps the root from counting as its own child.
        /// </summary>
        public static IEnumerable<TreeViewNode> GetChildren(this TreeView treeView, TreeViewNode node)
        {
            if (treeView != null && node != null && treeView.Nodes != null)
            {
                if (treeView.Nodes.Length < 1)
                    yield break;
                var children = from n in treeView.Nodes
                               where n.ParentId == node.Id && n != node
                               select n;
                foreach (var child in children)
                    yield return child;
            }
        }

        /// <summary>
        /// The root is the first node with both Id and ParentId equal to 0, and the method returns
        /// null if there is none.
        /// </summary>
        public static TreeViewNode GetRootNode(this TreeView treeView)
        {
            if (treeView.Nodes == null || treeView.Nodes.Length < 1)
                return null;
            foreach (var node in treeView.Nodes)
                if (node.ParentId == 0 && node.Id == 0)
                    return node;
            return null;
        }

        /// <summary>
        /// Removes every matching node and, through recursion, every descendant of each removed
        /// node, changing the list in place. A null predicate removes all nodes. Removing at i and
        /// stepping i back keeps the next node from being skipped.
        /// </summary>
        public static void RemoveWhere(this IList<TreeViewNode> nodes, Func<TreeViewNode, bool> predicate)
        {
            if (nodes == null)
                return;
            for (int i = 0; i < nodes.Count; i++)
            {
                var table = nodes[i];
                if (predicate == null || predicate(table))
                {
                    nodes.RemoveAt(i);
                    i--;
                    // A null entry is removed when the predicate allows it, but it has no children
                    // to follow.
                    if (table != null)
                    {
                        nodes.RemoveWhere(ct => ct.ParentId == table.Id);
                        // Descendants before this slot may have been removed too, so the scan starts over.
                        i = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Walks depth-first, calling action with each descendant's current index in tables and the
        /// node itself, so a child comes before its own children. A node whose Id equals the
        /// parent's Id is skipped, so the self-parented root is not visited again.
        /// </summary>
        public static void ForAllChildrenOf(this IList<TreeViewNode> tables, TreeViewNode node, Action<int, TreeViewNode> action)
        {
            if (tables == null || node == null)
                return;
            for (int i = 0; i < tables.Count; i++)
            {
                var treeViewNode = tables[i];
                if (treeViewNode != null &&
                    treeViewNode.Id != node.Id &&
                    treeViewNode.ParentId == node.Id)
                {
                    action(i, treeViewNode);
                    tables.ForAllChildrenOf(treeViewNode, action);
                }
            }
        }
    }
}
