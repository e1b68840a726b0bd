using update.Lib.Contracts.Collections;

namespace update.Crm.Contracts.Collections
{
	/// <summary>
	/// Represents a collection of columns which are part of a <see cref="IResultSetGridView"/>.
	/// </summary>
	public interface IResultSetGridViewColumnCollection
		: IIndexedEnumerable<IResultSetGridViewColumn>
	{
		#region Methods

		/// <summary>
		/// Removes all columns from the collection.
		/// </summary>
		void Clear();

		/// <summary>
		/// Creates a new element with the provided alias and field id and adds them to the end of the collection.
		/// </summary>
		/// <param name="alias">The alias of the column to be added.</param>
		/// <param name="fieldId">The field of the column to be added.</param>
		/// <returns>
		/// The newly inserted column.
		/// </returns>
		IResultSetGridViewColumn Add(string alias, int fieldId);

		/// <summary>
		/// Inserts a new element with the provided alias and field id at the specified index into the collection.
		/// </summary>
		/// <param name="index">The index at which the column to be inserted.</param>
		/// <param name="alias">The alias of the column to be inserted.</param>
		/// <param name="fieldId">The field of the column to be inserted.</param>
		/// <returns>
		/// The newly inserted column.
		/// </returns>
		IResultSetGridViewColumn Insert(
			int index, 
			string alias, 
			int fieldId);

		#endregion Methods
	}
}
