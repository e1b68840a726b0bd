using update.Lib.Contracts.Collections;

namespace update.Crm.Contracts.Collections
{
	/// <summary>
	/// Represents a row of a <see cref="IResultSetGridView"/> whose type allows indexed access through
	/// an ordinal.
	/// </summary>
	/// <seealso cref="IResultSetGridViewRowCollection"/>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", 
		Justification = "We don't like to add suffix 'Collection' to the grid view row!")]
	public interface IResultSetGridViewRow : IIndexedEnumerable<object>
	{
		#region Properties

		/// <summary>
		/// Gets the result set from which the row came.
		/// </summary>
		IResultSetRow ResultRow { get; }

		#endregion // Properties
	}
}
