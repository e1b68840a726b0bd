using update.Crm.Contracts.Collections;
using update.Lib.Contracts.Collections;

namespace update.Crm.Contracts.Data.Views
{
	/// <summary>
	/// Provides a view for reading result sets.
	/// </summary>
	public interface IQueryResultGridView : IResultSetGridView
	{
		#region Properties

		/// <summary>
		/// Gets the <see cref="IQueryResultSet"/> from which this view draws it's data.
		/// </summary>
		IQueryResultSet ResultSet { get; }

		#endregion Properties
	}
}
