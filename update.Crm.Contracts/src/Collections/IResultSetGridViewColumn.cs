using System.Collections.Generic;

namespace update.Crm.Contracts.Collections
{
	/// <summary>
	/// Defines a column of a <see cref="IResultSetGridView"/>.
	/// </summary>
	public interface IResultSetGridViewColumn
	{
		#region Properties

		/// <summary>
		/// The alias of the column in the result set.
		/// </summary>
		string Alias { get; }

		/// <summary>
		/// Gets the unique identifier of the info area that contains the column in the result set.
		/// </summary>
		string InfoAreaId { get; }

		/// <summary>
		/// The identifier of the field through which the column 
		/// shall fetch the needed data for each row.
		/// </summary>
		int FieldId { get; }

		/// <summary>
		/// Gets the zero based index of the column which contains the <see cref="ResultSetRecord"/> in the result set.
		/// This property is used internally.
		/// </summary>
		int RecordColumnIndex { get; }

		/// <summary>
		/// Check this before reading Attributes when you only need to know whether any dynamic
		/// attributes are present for this column.
		/// </summary>
		bool HasAttributes { get; }

		/// <summary>
		/// Provide a serie of dynamically replaceable data which can be considered attributes for the column.
		/// </summary>
		IDictionary<string, string> Attributes { get; }

		#endregion Properties
	}
}
