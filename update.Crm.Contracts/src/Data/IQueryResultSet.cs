using update.Crm.Contracts.Collections;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Encapsulates the result of a query in a list of rows.
	/// </summary>
	public interface IQueryResultSet : IResultSet
	{
		#region Properties

		/// <summary>
		/// True when more rows matched than were fetched, so the rows are not the total.
		/// </summary>
		bool MoreRowsExist { get; set; }
		int SkippedRows { get; set; }
		CatalogValueEncoding CatalogValueEncoding { get; set; }
		IQueryStatement Statement { get; }

		#endregion // Properties
	}
}
