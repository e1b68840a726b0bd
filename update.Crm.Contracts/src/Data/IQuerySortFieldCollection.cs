using update.Crm.Contracts.Collections;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// The sort fields of a query statement.
	/// </summary>
	public interface IQuerySortFieldCollection : IResultSetSortFieldCollection<IQuerySortField>
	{
	}
}
