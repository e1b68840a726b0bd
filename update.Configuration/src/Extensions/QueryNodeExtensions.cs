using System.Collections.Generic;
using update.Configuration.Contracts;

namespace update.Configuration.Extensions
{
    /// <summary>Defines extension methods for <see cref="QueryNode" />.</summary>
    public static class QueryNodeExtensions
    {
        /// <summary>Gets the enumeration of all nodes of a <see cref="QueryNode" />. </summary>
        /// <param name="node">The node to be examined.</param>
        /// <returns>The filter nodes.</returns>
        public static IEnumerable<QueryNode> Nodes(this QueryNode node)
        {
            // A null node yields an empty sequence.
            if (node == null)
                yield break;

            // Depth-first pre-order: the parent is yielded before its children.
            yield return node;

            // Each nesting level adds another iterator layer, so deep trees cost more per yielded
            // node.
            if (node.Children != null)
                foreach (var child in node.Children)
                    foreach (var child2 in Nodes(child))
                        yield return child2;
        }
    }
}
