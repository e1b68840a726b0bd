using System.Collections.Generic;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Collections;

namespace update.Crm.Contracts.Collections
{
	/// <summary>
	/// Provides a tree view for result sets.
	/// </summary>
	public interface IResultSetTreeView
	{
		#region Properties

		/// <summary>
		/// Gets the list of root nodes which is the base of this tree view.
		/// </summary>
		IList<ITreeNode<IResultSetTreeItem>> RootNodes { get; }

		/// <summary>
		/// Gets the <see cref="IResultSet"/> which is the base source of this tree view.
		/// </summary>
		IResultSet ResultSet { get; }

		/// <summary>
		/// Gets the result set column tree which is the structural base of this tree view.
		/// </summary>
		ITree<IResultSetColumn> Structure { get; }

		#endregion Properties
	}
}
