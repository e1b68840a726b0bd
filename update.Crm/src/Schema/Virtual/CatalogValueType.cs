/*
 * Names the forms of a catalog value that IIdentField.GetValue can return.
 */
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts.Services;

namespace update.Crm.Schema.Virtual
{
	internal enum CatalogValueType
	{
		Numeric,
		Text,
		BaseText,
		BaseTextAndNumeric,
	}
}
