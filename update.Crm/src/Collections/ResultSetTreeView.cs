/*
 * Presents a result set as a tree grouped by columns. The caller describes the hierarchy as a tree
 * of columns in Structure. The first read of RootNodes builds the node tree and caches it.
 * Building scans a range of rows for each structure node and starts a new node whenever that
 * column's business object changes by reference. It then recurses into the child structure nodes
 * over that run of rows. Equal objects therefore merge only when their rows are adjacent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.BusinessObjects;
using update.Lib;
using update.Lib.Collections;
using update.Lib.Contracts;
using update.Lib.Contracts.Collections;

namespace update.Crm.Collections
{
    [SuppressMessage(
        "update.FxCop.NamingRules",
        "NC1004:ClassNaming",
        Justification = "'ResultSetTreeView' is perfectly ok.")]
    public class ResultSetTreeView : IResultSetTreeView
	{
		public ResultSetTreeView(IResultSet rs)
		{
			_rs = rs;
		}

		public IResultSet ResultSet
		{
			get { return _rs; }
		}

		public IList<ITreeNode<IResultSetTreeItem>> RootNodes
		{
			get
			{
				// Built once and cached. Later changes to Structure or to the rows are not
				// reflected.
				if (_rootNodes != null) return _rootNodes;
				// Without a structure root this throws and caches nothing, so the call can be
				// repeated once Structure is filled.
				if (_structure.Root == null)
				{
					throw new InvalidOperationException(
						"Before accessing property 'RootNodes' you need to defined the tree structure using property 'Structure'.");
				}
				_rootNodes = new TreeNodeCollection(this);
				return _rootNodes;
			}
		}

		public ITree<IResultSetColumn> Structure
		{
			get { return _structure; }
		}

		private readonly IResultSet _rs;
		// immutable beacuse of '_rootNodes'
		private readonly Tree<IResultSetColumn> _structure = new Tree<IResultSetColumn>();

		private TreeNodeCollection _rootNodes = null;

		/// <summary>
		/// The node type used by the builder, which adds children straight to the Children list.
		/// </summary>
		private class TreeNode : ITreeNode<IResultSetTreeItem>, IResultSetTreeItem
		{
			public IResultSetColumn Column { get; set; }

			public IBusinessObject BusinessObject { get; set; }

			#region ITreeNode<IResultSetTreeItem> Members

			IResultSetTreeItem ITreeNode<IResultSetTreeItem>.Item
			{
				get { return this; }
				set { throw new NotSupportedException(); }
			}

			void ITreeNode<IResultSetTreeItem>.AddChild(ITreeNode<IResultSetTreeItem> childNode)
			{
				throw new NotSupportedException();
			}

			public IList<ITreeNode<IResultSetTreeItem>> Children
			{
				get { return _children; }
			}

			public ITree<IResultSetTreeItem> Tree
			{
				get { return null; }
			}

			#endregion

			private readonly List<ITreeNode<IResultSetTreeItem>> _children = new List<ITreeNode<IResultSetTreeItem>>();
		}

		/// <summary>
		/// A read-only list over the children of a hidden root node. The whole tree is built in the
		/// constructor, and each mutator throws NotSupportedException.
		/// </summary>
		private class TreeNodeCollection : IList<ITreeNode<IResultSetTreeItem>>
		{
			public TreeNodeCollection(ResultSetTreeView treeView)
			{
				if (treeView == null) throw new ArgumentNullException("treeView");
				_treeView = treeView;
				BuildTree();
			}

			private readonly ResultSetTreeView _treeView;
			private readonly TreeNode _root = new TreeNode();

			#region IList<ITreeNode<IResultSetTreeItem>> Members

			public void Add(ITreeNode<IResultSetTreeItem> item)
			{
				throw new NotSupportedException();
			}

			public void Clear()
			{
				throw new NotSupportedException();
			}

			public bool Contains(ITreeNode<IResultSetTreeItem> item)
			{
				return _root.Children.Contains(item);
			}

			public void CopyTo(ITreeNode<IResultSetTreeItem>[] array, int arrayIndex)
			{
				_root.Children.CopyTo(array, arrayIndex);
			}

			public int Count
			{
				get { return _root.Children.Count; }
			}

			public bool IsReadOnly
			{
				get { return true; }
			}

			public bool Remove(ITreeNode<IResultSetTreeItem> item)
			{
				throw new NotSupportedException();
			}

			#endregion

			#region IEnumerable<ITreeNode<IResultSetTreeItem>> Members

			public IEnumerator<ITreeNode<IResultSetTreeItem>> GetEnumerator()
			{
				return _root.Children.GetEnumerator();
			}

			#endregion

			#region IEnumerable Members

			IEnumerator IEnumerable.GetEnumerator()
			{
				return _root.Children.GetEnumerator();
			}

			#endregion

			private void BuildTree()
			{
				var resultSet = _treeView.ResultSet;

				_root.Children.Clear();
				// An inclusive last-row index. For an empty result set it is -1, so the scan does
				// not run and no nodes are created.
				var rowsCount = resultSet.Rows.Count - 1;
				BuildTree(_root, _treeView.Structure.Root, 0, rowsCount);
			}

			private void BuildTree(
				ITreeNode<IResultSetTreeItem> parentNode,
				ITreeNode<IResultSetColumn> structureNode,
				int rowFrom,
				int rowTo)
			{
				// A structure node without a column is skipped together with its whole subtree.
				if (structureNode == null || structureNode.Item == null) return;

				IResultSetColumn column = structureNode.Item;
				TreeNode node = new TreeNode { Column = column };

				// flockFrom is the first row of the current run. Leading rows with a null object
				// fall into the first run.
				int flockFrom = rowFrom;
				int boIndex = column.ColumnIndex;
				for (int i = rowFrom; i <= rowTo; i++)
				{
					IResultSetRow row = _treeView.ResultSet.Rows[i];
					IBusinessObject bo = row[boIndex];
					// A row with null in this column is skipped here but stays inside the current
					// run's range, so child columns still see it.
					if (bo == null) continue;

					if (node.BusinessObject == null)
					{
						node.BusinessObject = bo;
					}
					else if (!ReferenceEquals(node.BusinessObject, bo))
					{
						// Flocks
						// bo != last bo
						// We found all rows in range previously from flockFrom to i - 1 because either
						// we traversed all rows or the rows in 'rowFrom' to i - 1
						// for the current node column are the same
						if (structureNode.Children != null)
						{
							foreach (ITreeNode<IResultSetColumn> child in structureNode.Children)
							{
								BuildTree(node, child, flockFrom, i - 1);
							}
						}
						// A node is added to its parent only after its children are built.
						// Example: objects A, A, B, A give three nodes, for rows 0-1, row 2 and
						// row 3.
						parentNode.Children.Add(node);
						node = new TreeNode { Column = column, BusinessObject = bo };
						flockFrom = i;
					}
				}
				// No node is made when every row in the range is null for this column, and the
				// child structure nodes are not visited.
				if (node.BusinessObject == null) return;

				// Closes the last run, from flockFrom through rowTo.
				if (structureNode.Children != null)
				{
					foreach (ITreeNode<IResultSetColumn> child in structureNode.Children)
					{
						BuildTree(node, child, flockFrom, rowTo);
					}
				}
				parentNode.Children.Add(node);
			}

			#region IList<ITreeNode<IResultSetTreeItem>> Members

			public int IndexOf(ITreeNode<IResultSetTreeItem> item)
			{
				return _root.Children.IndexOf(item);
			}

			public void Insert(int index, ITreeNode<IResultSetTreeItem> item)
			{
				throw new NotSupportedException();
			}

			public void RemoveAt(int index)
			{
				throw new NotSupportedException();
			}

			public ITreeNode<IResultSetTreeItem> this[int index]
			{
				get { return _root.Children[index]; }
				set { throw new NotSupportedException(); }
			}

			#endregion
		}
	}
}
