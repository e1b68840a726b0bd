/*
 * Field control unit service keyed by field group name plus field control type; it adds get,
 * update and delete calls, with delete also accepting a unit name, and a parallel set of calls
 * that store or remove a list of customizations for the same key.
 */
using System.Collections.Generic;

namespace update.Configuration.Contracts.Services
{
	public interface IFieldControlService: IUnitService<FieldControl>
	{
		FieldControl GetUnit(string fieldGroupName, FieldControlType fieldControlType);
		FieldControl GetUnit(string fieldGroupName, FieldControlType fieldControlType, UnitLookupOptions lookupOptions);
		void UpdateUnit(FieldControl unit);
		void DeleteUnit(string fieldGroupName, FieldControlType fieldControlType);
		void DeleteUnit(IUnitName unitName);
		void UpdateCustomization(string fieldGroupName, FieldControlType fieldControlType, IList<FieldControlCustomization> customizations);
		void DeleteCustomization(string fieldGroupName, FieldControlType fieldControlType);
		void DeleteCustomization(IUnitName unitName);
	}
}
