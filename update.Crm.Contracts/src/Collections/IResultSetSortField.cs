using System;
using update.Crm.Contracts.Data;

namespace update.Crm.Contracts.Collections
{
	/// <summary>
	/// Defines a element which is sortable.
	/// </summary>
	/// <seealso cref="IResultSetSortFieldCollection{T}"/>
	public interface IResultSetSortField : ISortField, ICloneable
	{
		#region Properties

		/// <summary>
		/// Gets/sets the alias of the column in the resultset.
		/// </summary>
		string Alias { get; set; }

		#endregion Properties
	}
}
