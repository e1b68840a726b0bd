using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;

namespace update.Crm.Contracts.Data.Views
{
	/// <summary>
	/// Provides a simple list view for query result sets.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "We don't like the suffice 'Collection' for a view.")]
	public interface IQueryResultSetListView : IResultSetListView
	{
		#region Properties

		/// <summary>
		/// Gets the result set which is the base of this list view.
		/// </summary>
		IQueryResultSet ResultSet { get; }

		#endregion // Properties
	}
}
