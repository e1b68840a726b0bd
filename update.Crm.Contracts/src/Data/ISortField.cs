using System;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Defines two elements which are sorted of the specified
	/// order of values from based on the field id.
	/// </summary>
	public interface ISortField : ICloneable
	{
		#region Properties
		int FieldId { get; set; }
		/// <summary>
		/// Ascending is the zero value of SortOrder.
		/// </summary>
		SortOrder SortOrder { get; set; }
		SortFieldFlags Flags { get; set; }
		#endregion // Properties
	}
}
