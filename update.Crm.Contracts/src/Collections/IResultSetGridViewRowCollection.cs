using update.Lib.Contracts.Collections;

namespace update.Crm.Contracts.Collections
{
	/// <summary>
	/// The rows of a grid view.
	/// </summary>
	public interface IResultSetGridViewRowCollection : IIndexedEnumerable<IResultSetGridViewRow>
	{
	}
}
