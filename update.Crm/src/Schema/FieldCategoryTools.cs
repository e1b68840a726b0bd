/*
 * Maps a field id to a FieldCategory by testing ranges in a fixed order, so the first matching
 * check wins.
 */
namespace update.Crm.Schema
{
	using update.Crm.Contracts.Schema;

	public static class FieldCategoryTools
	{
		/// <summary>
		/// Gets <see cref="FieldCategory"/> by a field id.
		/// </summary>
		/// <param name="fieldId">
		/// The field id to parse.
		/// </param>
		/// <returns>
		/// One of the <see cref="FieldCategory"/> values.
		/// </returns>
		public static FieldCategory ToFieldCategory(this int fieldId)
		{
			if (fieldId < 0)
			{
				return FieldCategory.Invalid;
			}
			if (fieldId < 1000)
			{
				return FieldCategory.System;
			}
			if (fieldId < 2000)
			{
				return FieldCategory.Contact;
			}
			if (fieldId < 2500)
			{
				return FieldCategory.Address;
			}
			if (fieldId < 3000)
			{
				return FieldCategory.Company;
			}
			if (fieldId < 3500)
			{
				return FieldCategory.Order;
			}
			// Contact has two ranges: 3500–3999 here as well as 1000–1999.
			if (fieldId < 4000)
			{
				return FieldCategory.Contact;
			}
			if (fieldId < 4200)
			{
				return FieldCategory.Project;
			}
			// This bound is inclusive, so 4300 is Time while 4301 falls through to Invalid.
			if (fieldId <= 4300)
			{
				return FieldCategory.Time;
			}
			if (fieldId < 5000)
			{
				return FieldCategory.Invalid;
			}
			if (fieldId < 6000)
			{
				return FieldCategory.Sales;
			}
			if (fieldId >= 15500 && fieldId < 18000)
			{
				return FieldCategory.Sales;
			}
			if (fieldId < 7000)
			{
				return FieldCategory.Opportunity;
			}
			// Runs before the Financial check, so 13000–14999 are Opportunity and Financial keeps
			// only 10000–12999.
			if (fieldId >= 13000 && fieldId < 15500)
			{
				return FieldCategory.Opportunity;
			}
			if (fieldId >= 10000 && fieldId < 15000)
			{
				return FieldCategory.Financial;
			}
			if (fieldId >= 7000 && fieldId < 9000)
			{
				return FieldCategory.Cases;
			}
			if (fieldId >= 100000)
			{
				return FieldCategory.User2;
			}
			// Reached by 9000–9999 and 18000–99999.
			return FieldCategory.Invalid;
		}
	}
}
