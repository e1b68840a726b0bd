using System;
using System.Collections.Generic;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Represents a collection of fields accompanied by their float
	/// order.
	/// </summary>
	public interface IQueryOutputFieldCollection : IEnumerable<IQueryField>, ICloneable
	{
		#region Properties

		/// <summary>
		/// Get the approximate number of output fields contained within this collection.
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Get or set the query output field at the specified index.
		/// </summary>
		/// <param name="index">The zero based index.</param>
		/// <returns>Output field at the specified index.</returns>
		IQueryField this[int index] { get; }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Add an output field to the end of this collection.
		/// </summary>
		/// <param name="field">The output field to add to this collection</param>
		void Add(IQueryField field);

		/// <summary>
		/// Insert an output field to this collection at the specified position.
		/// </summary>
		/// <param name="index">The zero based index of where the output field should be
		/// inserted.</param>
		/// <param name="field">The output field to add to this collection</param>
		void Insert(int index, IQueryField field);

		/// <summary>
		/// Removes the first occurrence of the specified query field from this collection.
		/// </summary>
		/// <param name="field">The field to remove.</param>
		void Remove(IQueryField field);

		/// <summary>
		/// Determines the index of the specified output field.
		/// </summary>
		/// <param name="field">The output field to be located within this collection.</param>
		/// <returns>The zero based index within this collection of the specified 
		/// output field.</returns>
		int IndexOf(IQueryField field);

		/// <summary>
		/// Clear this collection removing all output fields.
		/// </summary>
		void Clear();

		#endregion // Methods
	}
}
