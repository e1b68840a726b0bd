using update.Lib.Contracts.Collections;

namespace update.Crm.Contracts.Collections
{
	/// <summary>
	/// Encapsulates the result of a query in a list of rows.
	/// </summary>
	public interface IResultSet
	{
		#region Properties

		/// <summary>
		/// Gets the collection of business objects loaded as result of the result set.
		/// </summary>
		IBusinessObjectDictionary BusinessObjects { get; }

		/// <summary>
		/// Gets the resultset columns.
		/// </summary>
		IResultSetColumnCollection Columns { get; }

		/// <summary>
		/// Gets the resultset rows.
		/// </summary>
		IResultSetRowCollection Rows { get; }

		#endregion // Properties
	}
}
