using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Collections
{
	/// <summary>
	/// Describes a column in a record set. It points to a
	/// certain field in a business object and declared the
	/// alias under which this field should be found in the
	/// result rows.
	/// </summary>
	public interface IResultSetColumn
	{
		#region Properties

		/// <summary>
		/// The alias of the column in the resultset.
		/// </summary>
		string Alias { get; set; }

		/// <summary>
		/// Gets the unique identifier of the info area where the properties should be read from.
		/// </summary>
		string InfoAreaId { get; set; }

		/// <summary>
		/// Gets the zero based index of the column in the resultset.
		/// </summary>
		int ColumnIndex { get; }

		/// <summary>
		/// The identifier of the field, through which the column 
		/// shall fetch the needed data for each row.
		/// </summary>
		int[] FieldIds { get; set; }

		#endregion // Properties
	}
}
