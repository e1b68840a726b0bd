using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts.Collections;

namespace update.Crm.Contracts.Collections
{
	/// <summary>
	/// Provides a view for reading result sets.
	/// </summary>
	public interface IResultSetGridView
	{
		#region Properties

		/// <summary>
		/// Gets the collection of columns included in this view.
		/// </summary>
		IResultSetGridViewColumnCollection Columns { get; }

		/// <summary>
		/// Gets the collection of rows included in this view.
		/// </summary>
		IResultSetGridViewRowCollection Rows { get; }

		/// <summary>
		/// Gets the result set from with this view draws it's data.
		/// </summary>
		IResultSet ResultSet { get; }

		#endregion // Properties
	}
}
