using System;
using System.Collections.Generic;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Defines a query column which uses its <see cref="FieldId"/> to identify a field
	/// and a value from business objects used in the query.
	/// </summary>
	public interface IQueryField : ICloneable
	{
		#region Properties

		string Alias { get; set; }
		int FieldId { get; set; }
		bool HasAttributes { get; }
		/// <summary>
		/// Annotated never null, so it can be read without a null check.
		/// </summary>
		[NotNull]
		IDictionary<string, string> Attributes { get; }

		#endregion // Properties
	}
}
