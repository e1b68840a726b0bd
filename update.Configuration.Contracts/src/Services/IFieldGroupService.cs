using System.Collections.Generic;

namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Field groups can be listed per info area or resolved through a control type.
	/// </summary>
	public interface IFieldGroupService: IUnitService<FieldGroup>
	{
		/// <summary>
		/// Gets the list of all field groups of a given infoarea.
		/// </summary>
		/// <param name="infoAreaId">The infoarea to get the field groups for.</param>
		/// <returns>A list of field groups.</returns>
		IEnumerable<FieldGroup> GetUnitsForInfoAreaId(string infoAreaId, UnitLookupOptions scope);
		/// <summary>
		/// Returns the group that owns the given control type.
		/// </summary>
		FieldGroup GetUnit(string fieldGroupName, FieldControlType fieldControlType, UnitLookupOptions scope);
	}
}
