using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;

namespace update.Crm.Contracts.InfoAreaServices
{
	/// <summary>
	/// The business objects a find command found, with the query result set they come from.
	/// </summary>
	public interface IFindResultsCollection : IResultSetListView
	{
		new IQueryResultSet ResultSet { get; }
	}
}
