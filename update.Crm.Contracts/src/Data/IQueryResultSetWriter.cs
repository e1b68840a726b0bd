namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Defines a writer for result sets used for binding query results
	/// for export.
	/// </summary>
	public interface IQueryResultSetWriter : IResultSetWriter
	{
		#region Methods

		/// <summary>
		/// Closes the resources used by this instance.
		/// </summary>
		/// <param name="moreRowsExist">Determines if more rows existed after the maximal row count was reached.</param>
		void Close(bool moreRowsExist);

		#endregion // Methods
	}
}
