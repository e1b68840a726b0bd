using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Provides functionality for formatting the value of a <see cref="IFieldValue"/> which is preset inside a
	/// <see cref="IBusinessObject"/>.
	/// </summary>
	/// <seealso cref="FieldValueFormatter"/>
	public interface IFieldValueFormatter
	{
		#region Methods

		/// <summary>
		/// Formats the valuse pre inside a <see cref="IFieldValue"/> of a <see cref="IBusinessObject"/>.
		/// </summary>
		/// <param name="bo">The business object containing the field to be formatted.</param>
		/// <param name="fieldId">The unique identifier of the field to be formatted.</param>
		/// <returns>The formatted value of the field in the business object.</returns>
		string Format(
			IBusinessObject bo,
			int fieldId);

		#endregion // Methods
	}
}
