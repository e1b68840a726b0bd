using update.Crm.Contracts.Collections;

namespace update.Crm.Contracts.Data.Views
{
	/// <summary>
	/// Provides a tree view for query result sets.
	/// </summary>
	public interface IQueryResultTreeView
		: IResultSetTreeView
	{
		#region Properties

		/// <summary>
		/// Gets the <see cref="IQueryResultSet"/> which is the base source of this tree view.
		/// </summary>
		IQueryResultSet ResultSet { get; }

		#endregion Properties
	}
}
