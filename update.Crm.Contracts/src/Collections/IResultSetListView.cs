using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Collections
{
	/// <summary>
	/// Provides a list view for result sets.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "We don't like the view having the suffix 'Collection'!")]
	public interface IResultSetListView : IList<IBusinessObject>
	{
		#region Properties

		/// <summary>
		/// Gets the <see cref="IResultSet"/> which is the base of this list view.
		/// </summary>
		IResultSet ResultSet { get; }

		#endregion // Properties
	}
}
