using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Specifies the method that provides functionality for formatting
	/// the value of a <see cref="IFieldValue"/> using a property of a <see cref="IBusinessObject"/>
	/// for context.
	/// </summary>
	public delegate string FieldValueFormatter(IBusinessObject bo, int fieldId);
}
