using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts.Collections;

namespace update.Crm.Contracts.Collections
{
	/// <summary>
	/// Represents a collection of rows inside a <see cref="IResultSet"/>.
	/// </summary>
	public interface IResultSetRowCollection : IIndexedCollection<IResultSetRow>
	{
		#region Methods

		/// <summary>
		/// Adds a new result set (e.g. a new row) to the collection.
		/// </summary>
		/// <param name="uids">A list of unique identifiers of business objects loaded for the new row added to the collection.</param>
		/// <returns>The result set that was added.</returns>
		IResultSetRow Add(params RecordUid[] uids);

		/// <summary>
		/// Adds a new result set (e.g. a new row) to the collection.
		/// </summary>
		/// <param name="bos">The list of business object loaded for the new row added to the collection.</param>
		/// <returns>The result set that was added.</returns>
		IResultSetRow Add(ICollection<IBusinessObject> bos);

		/// <summary>
		/// Removes the result set element at the provided index, thereby modifying the collection.
		/// </summary>
		/// <param name="index">
		/// The index of the result set element to get. This is a zero based index, which means that the first element 
		/// in the collection is identified by using the value '0'.
		/// </param>
		void RemoveAt(int index);

		#endregion Methods
	}
}
