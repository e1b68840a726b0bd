using System.Collections.Generic;
using update.Lib.Contracts.Collections;

namespace update.Lib.Extensions
{
	public static class TreeNodeExtensions
	{
		/// <summary>
		/// Gets all descendants of the <paramref name="node"/>, descending parent-child like and in left-to-right order as well.
		/// </summary>
		/// <typeparam name="T">Node content type.</typeparam>
		/// <param name="node">The start node.</param>
		/// <returns>An enumerator traversing all child nodes of <paramref name="node" />.</returns>
		public static IEnumerable<ITreeNode<T>> AllNodes<T>(this ITreeNode<T> node)
		{
			// A null start node gives an empty sequence, not an exception.
			if (node == null)
				yield break;

			// The order is pre-order: the node comes before its children. A root A with children B
			// (holding C) and D yields A, B, C, D.
			yield return node;

			// A node with null Children is treated as a leaf.
			if (node.Children == null)
				yield break;

			// Each level nests another iterator, so the cost of each step grows with tree depth.
			foreach (ITreeNode<T> child in node.Children)
				foreach (ITreeNode<T> descendant in child.AllNodes())
					yield return descendant;
		}
	}
}
