using System.Collections.Generic;
using update.Crm.Contracts.Collections;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Defines a field for producing a sorted result set.
	/// </summary>
	public interface IQuerySortField : IResultSetSortField
	{
		#region Properties

		/// <summary>
		/// List of dynamic attributes, which the backend can provide dynamic values for.
		/// </summary>
		IDictionary<string, string> Attributes { get; }

		#endregion // Properties
	}
}
