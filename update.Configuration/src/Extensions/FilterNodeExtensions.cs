using System;
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

namespace update.Configuration.Extensions
{
    /// <summary> Defines extension methods to simplify the implementation of <see cref="FilterNode" />.</summary>
    public static class FilterNodeExtensions
    {
        /// <summary>Gets the enumeration of all nodes of a <see cref="FilterNode" />. </summary>
        /// <param name="node">The start node.</param>
        /// <param name="predicate">Optional. A selector for the nodes to return.</param>
        /// <returns>The filter nodes.</returns>
        [NotNull]
        public static IEnumerable<FilterNode> Nodes(
            this FilterNode node,
            Func<FilterNode, bool> predicate = null)
        {
            // A null start node yields an empty sequence instead of throwing.
            if (node == null)
                yield break;

            // The predicate only filters what is returned; children of rejected nodes are still
            // visited.
            if (predicate == null || predicate(node))
                yield return node;

            // Traversal is depth-first pre-order: a node comes before its children, and link
            // children are visited in array order.
            var linkNode = node as FilterLinkNode;
            if (linkNode != null && linkNode.Children != null)
            {
                foreach (var child in linkNode.Children)
                    foreach (var child2 in Nodes(child, predicate))
                        yield return child2;
            }
            else
            {
                // Only link and negation nodes have children; any other node type is a leaf.
                var negationNode = node as FilterNegationNode;
                if (negationNode != null && negationNode.ChildFilter != null)
                {
                    foreach (var child in Nodes(negationNode.ChildFilter, predicate))
                        yield return child;
                }
            }
        }

        /// <summary>Removes a child from the node.</summary>
        /// <param name="node">The node to be extended.</param>
        /// <param name="childNode">The child node, which shall be removed.</param>
        /// <returns><see langword="true" />, if the child node was removed; otherwise, <see langword="false" />.</returns>
        public static bool RemoveChild(this FilterNode node, FilterNode childNode)
        {
            var n = node as FilterLinkNode;
            if (n != null)
            {
                if (n.Children != null)
                {
                    // IndexOf is the Lib array extension; only the first matching entry is
                    // removed.
                    var index = n.Children.IndexOf(childNode);
                    if (index < 0)
                        return false;

                    // RemoveAt returns a new array that is reassigned, so the caller's reference
                    // to the old Children array does not change.
                    n.Children = n.Children.RemoveAt(index);
                    return true;
                }
            }
            else
            {
                var n2 = node as FilterNegationNode;
                if (n2 != null)
                {
                    // The negation child is matched by reference identity, not by equality.
                    if (ReferenceEquals(n2.ChildFilter, childNode))
                    {
                        n2.ChildFilter = null;
                        return true;
                    }
                }
            }

            // This is also reached for a null node, a leaf node, or a link node with null
            // Children.
            return false;
        }

        /// <summary>Replaces a child of the node.</summary>
        /// <param name="node">The node to be extended.</param>
        /// <param name="existingChild">The child node, which shall be replaced.</param>
        /// <param name="newChild">The replacement node.</param>
        /// <returns><see langword="true" />, if the child node was replaced; otherwise, <see langword="false" />.</returns>
        public static bool ReplaceChild(this FilterNode node, FilterNode existingChild, FilterNode newChild)
        {
            var n = node as FilterLinkNode;
            if (n != null)
            {
                if (n.Children != null)
                {
                    var index = n.Children.IndexOf(existingChild);
                    if (index < 0)
                        return false;

                    // Unlike RemoveChild, this writes into the existing Children array in place.
                    n.Children[index] = newChild;
                    return true;
                }
            }
            else
            {
                var n2 = node as FilterNegationNode;
                if (n2 != null)
                {
                    if (ReferenceEquals(n2.ChildFilter, existingChild))
                    {
                        n2.ChildFilter = newChild;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>Deflates a filter by removing all redundant nodes.</summary>
        /// <param name="node">The node to be deflated.</param>
        /// <returns>The deflated node, if any; otherwise, <see langword="null" />.</returns>
        [CanBeNull]
        public static FilterNode Deflate(this FilterNode node)
        {
            // A null root returns null without visiting anything.
            if (node == null) return null;
            // The root has no parent, so when the root itself collapses, the ReplaceChild and
            // RemoveChild calls receive a null parent and return false.
            return DeflateTree(node, null, IsToBeDeflated);
        }

        private static FilterNode DeflateTree(FilterNode node, FilterNode parentNode, Func<FilterNode, bool> predicate)
        {
            var n = node as FilterLinkNode;
            if (n != null && n.Children != null)
            {
                // Children are deflated first, bottom-up, so empty subtrees are removed before the
                // single-child check runs. Removing a child reassigns n.Children, but the loop
                // keeps iterating the old array.
                foreach (var child in n.Children)
                    DeflateTree(child, node, predicate);

                // Null is checked again because removals during the loop may have changed
                // Children. A link with one child is replaced by that child; for example, AND(x)
                // becomes x.
                if (n.Children != null && n.Children.Length == 1)
                {
                    var n2 = n.Children[0];
                    ReplaceChild(parentNode, n, n2);
                    return n2;
                }
            }

            // This removes empty links, and negations left without a child, from the parent.
            if (predicate(node))
            {
                RemoveChild(parentNode, node);
                // The parent is returned in place of a removed node, so a fully empty root yields
                // null.
                return parentNode;
            }

            return node;
        }

        private static bool IsToBeDeflated(FilterNode node)
        {
            // A null node counts as redundant.
            if (node == null)
                return true;

            var n = node as FilterLinkNode;
            if (n != null)
                return n.Children == null || n.Children.Length == 0;

            var n2 = node as FilterNegationNode;
            // Leaf nodes of other types are never removed.
            return n2 != null && n2.ChildFilter == null;
        }
    }
}
