using System;
using System.Collections.Generic;
using update.Crm.Contracts.Data;

namespace update.Crm.Contracts.Collections
{
	/// <summary>
	/// Represents a collection of <see cref="ISortField"/>s.
	/// </summary>
	public interface IResultSetSortFieldCollection<T> 
		: ICloneable, IEnumerable<T> where T : IResultSetSortField
	{
		#region Properties

		/// <summary>
		/// Get the approximate number of sort fields contained within this collection.
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Get or set the sort field at the specified index.
		/// </summary>
		/// <param name="index">The zero based index.</param>
		/// <returns>Sort field at the specified index.</returns>
		T this[int index] { get; }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Clear this collection removing all sort fields.
		/// </summary>
		void Clear();

		/// <summary>
		/// Add an output field to the end of this collection.
		/// </summary>
		/// <param name="sortField">The output field to add to this collection</param>
		void Add(T sortField);

		/// <summary>
		/// Insert an output field to this collection at the specified position.
		/// </summary>
		/// <param name="index">The zero based index of where the output field should be
		/// inserted.</param>
		/// <param name="sortField">The output field to add to this collection</param>
		void Insert(int index, T sortField);

		/// <summary>
		/// Removes the first occurrence of the specified sort field from this collection.
		/// </summary>
		/// <param name="sortField">The sort field to be removed.</param>
		void Remove(T sortField);

		/// <summary>
		/// Remove the sort field at the specified index from this collection.
		/// </summary>
		/// <param name="index">The zero based index of the field to be removed.</param>
		void RemoveAt(int index);

		/// <summary>
		/// Determines the index of the specified sort field.
		/// </summary>
		/// <param name="sortField">The sort field to be located within this collection.</param>
		/// <returns>The zero based index within this collection of the specified 
		/// sort field.</returns>
		int IndexOf(T sortField);

		#endregion // Methods
	}
}
