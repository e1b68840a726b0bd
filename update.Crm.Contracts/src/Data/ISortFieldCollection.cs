using System.Collections.Generic;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Represents a collection of fields accompanied by their sort
	/// order.
	/// </summary>
	public interface ISortFieldCollection : IEnumerable<ISortField>
	{
		#region Properties

		/// <summary>
		/// Get the approximate number of output fields contained within this collection.
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Clear this collection removing all output fields.
		/// </summary>
		void Clear();

		/// <summary>
		/// Add an output field to the end of this collection.
		/// </summary>
		/// <param name="fieldId">The identifier of the field within an info area
		/// to be added to this instance.</param>
		/// <param name="sortOrder">The sort order of the field.</param>
		void Add(int fieldId, SortOrder sortOrder);

		/// <summary>
		/// Insert an output field to this collection at the specified position.
		/// </summary>
		/// <param name="index">The zero based index of where the output field should be
		/// inserted.</param>
		/// <param name="fieldId">The identifier of the field within an info area
		/// to be added to this instance.</param>
		/// <param name="sortOrder">The sort order of the field.</param>
		void Insert(int index, int fieldId, SortOrder sortOrder);

		/// <summary>
		/// Removes the output field at the provided index.
		/// </summary>
		/// <param name="index">The index of the output field to be removed.</param>
		void RemoveAt(int index);

		/// <summary>
		/// Determines the index of the specified output field.
		/// </summary>
		/// <param name="fieldId">The identifier of the output field to be located within this instance.</param>
		/// <returns>The zero based index within this collection of the specified 
		/// output field or <c>-1</c> if no element with the provided identifier exists.</returns>
		int IndexOf(int fieldId);

		#endregion // Properties
	}
}
