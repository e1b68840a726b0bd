using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts.Collections;

namespace update.Crm.Contracts.Collections
{
	/// <summary>
	/// A row of a result set: one business object per result set column.
	/// </summary>
	public interface IResultSetRow : IIndexedCollection<IBusinessObject>
	{
		RecordUid[] Uids { get; }
	}
}
