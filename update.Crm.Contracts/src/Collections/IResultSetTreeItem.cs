using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Collections
{
	/// <summary>
	/// Represents an element of a <see cref="IResultSetTreeView"/>.
	/// </summary>
	public interface IResultSetTreeItem
	{
		#region Properties

		/// <summary>
		/// Gets the column of the tree view.
		/// </summary>
		IResultSetColumn Column { get; }

		/// <summary>
		/// Gets the business object of this tree item.
		/// </summary>
		IBusinessObject BusinessObject { get; }

		#endregion // Properties
	}
}
