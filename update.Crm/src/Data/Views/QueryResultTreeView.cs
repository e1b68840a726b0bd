/*
 * Two views over a query result set. The tree view copies the statement's node tree, pairing each
 * node with the result column that has the same alias. The grid view replaces its columns with the
 * statement's output fields, keeping their aliases, field ids and attributes.
 */
namespace update.Crm.Data.Views
{
	using global::update.Crm.Collections;
	using update.Crm.Contracts.Collections;
	using update.Crm.Contracts.Data;
	using update.Crm.Contracts.Data.Views;
	using update.Lib.Extensions;

	public class QueryResultTreeView : ResultSetTreeView
	{
		private readonly IQueryResultSet _rs;

		public QueryResultTreeView(IQueryResultSet rs)
			: base(rs)
		{
			_rs = rs;
			// The structure is built here, after the base constructor has run, so that Structure
			// exists when the root is set.
			BuildStructure();
		}

		public IQueryResultSet ResultSet
		{
			get { return _rs; }
		}

		private void BuildStructure()
		{
			var query = _rs.Statement;

			this.Structure.Root = BuildStructure(query.Root);
		}

		private update.Lib.Contracts.Collections.ITreeNode<IResultSetColumn> BuildStructure(IQueryNode queryNode)
		{
			var column = ToColum(queryNode);
			// A node with no matching column is not built, and neither is its subtree; the parent
			// receives null in its place.
			if (column == null) return null;

			var treeNode = this.Structure.CreateNode(column);

			if (queryNode.Children == null) return treeNode;

			foreach (var childQueryNode in queryNode.Children)
			{
				treeNode.AddChild(BuildStructure(childQueryNode));
			}

			return treeNode;
		}

		private IResultSetColumn ToColum(IQueryNode queryNode)
		{
			// This is a linear scan, and the first column whose alias equals the node's alias
			// wins.
			foreach (var column in _rs.Columns)
			{
				if (column.Alias == queryNode.Alias)
				{
					return column;
				}
			}

			return null;
		}
	}

	public class QueryResultGridView : ResultSetGridView, IQueryResultGridView
	{
		private readonly IQueryResultSet _rs;

		public QueryResultGridView(IQueryResultSet rs)
			: base(rs)
		{
			if (rs == null) throw new System.ArgumentNullException("rs");

			_rs = rs;
			BuildColumnsFromStatement(rs.Statement);
		}

		public IQueryResultSet ResultSet
		{
			get { return _rs; }
		}

		private void BuildColumnsFromStatement(IQueryStatement statement)
		{
			var srcColumns = statement.OutputFields;
			var dstColumns = this.Columns;

			// Columns already created by the base are discarded, so the column order follows the
			// statement's OutputFields exactly.
			dstColumns.Clear();

			foreach (var srcColumn in srcColumns)
			{
				var dstColumn = dstColumns.Add(srcColumn.Alias, srcColumn.FieldId);
				if (srcColumn.HasAttributes) dstColumn.Attributes.Extend(srcColumn.Attributes);
			}
		}
	}
}
