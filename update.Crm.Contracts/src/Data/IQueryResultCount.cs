namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Represents the result of a query which contains the number of rows that match the
	/// query if the number of total rows is limited by a given maximum row count.
	/// </summary>
	/// <seealso cref="IQueryCommand.ExecuteCount"/>
	/// <seealso cref="IQueryCommand.ExecuteCountAsync"/>
	public interface IQueryResultCount
	{
		#region Properties

		/// <summary>
		/// Gets or sets a value indicating whether more rows exist than the maximum number of requested meaning
		/// that the number of rows returned by the server is not the total number of rows for this query.
		/// </summary>
		bool MoreRowsExist { get; set; }

		/// <summary>
		/// Gets or sets the total number of rows if the query was executed without a maximum row limitation.
		/// </summary>
		int NumberOfRows { get; set; }

		/// <summary>
		/// Gets the statement that defines the query which has produced this result.
		/// </summary>
		IQueryStatement Statement { get; }

		#endregion // Properties
	}
}
