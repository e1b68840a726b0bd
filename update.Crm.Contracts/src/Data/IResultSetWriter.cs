using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Defines a writer for result sets used for binding query results
	/// for export.
	/// </summary>
	public interface IResultSetWriter
	{
		#region Methods

		/// <summary>
		/// Adds a new row to the result set.
		/// </summary>
		/// <param name="row">Row to be added to result set.</param>
		/// <returns><c>true</c> if the data set may receive more rows/<c>false</c> if the maximal number of
		/// rows inside this data set is already reached and no more rows can be added.</returns>
		bool Write(IBusinessObject[] row);

		/// <summary>
		/// Closes the resources used by this instance.
		/// </summary>
		void Close();

		#endregion // Methods
	}
}
