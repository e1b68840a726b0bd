using System.Collections.Generic;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Collections
{
	/// <summary>
	/// Defines a collection of columns in a result set.
	/// </summary>
	public interface IResultSetColumnCollection
		: ICollection<IResultSetColumn>
	{
		#region Properties

		/// <summary>
		/// Gets a column by its uniquely identifing ordinal position inside the collection.
		/// </summary>
		/// <value>ordinal position of the column</value>
		/// <returns><see cref="IResultSetColumn"/></returns>
		IResultSetColumn this[int index] { get; set; }
		#endregion // Properties

		#region Methods

		/// <summary>
		/// Creates a new column which has not yet been added to the collection.
		/// </summary>
		/// <returns>An uninitialized column instance of type 'IResultSetColumn'</returns>
		IResultSetColumn CreateColumn();

		#endregion // Methods
	}
}
