using System.Collections.Generic;
using update.Configuration.Contracts.Services;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Contracts
{
	/// <summary>
	/// Each lookup has a UnitType form and a generic form; UnitLookupOptions sets the search scope.
	/// </summary>
	public interface IConfigurationUnitProvider
	{
		/// <summary>
		/// Use HasUnit to test for a unit before GetUnit.
		/// </summary>
		bool HasUnit(IUnitName unitName, UnitLookupOptions scope);
        UnitBase GetUnit(IUnitName unitName, UnitLookupOptions scope);
        IEnumerable<UnitBase> GetUnits(UnitType unitType, UnitLookupOptions scope);
        /// <summary>
        /// GetUnitUids returns identifiers only, for when the full units are not needed.
        /// </summary>
        IEnumerable<IUnitUid> GetUnitUids(UnitType unitType, UnitLookupOptions scope);

		/// <summary>
		/// The generic forms take the unit type from T, which must have a parameterless
		/// constructor.
		/// </summary>
		bool HasUnit<T>(IUnitName unitName, UnitLookupOptions scope) where T : UnitBase, new();
		T GetUnit<T>(IUnitName unitName, UnitLookupOptions scope) where T : UnitBase, new();
		/// <summary>
		/// GetUnits&lt;T&gt; has no name argument and returns every unit of type T in scope.
		/// </summary>
		IEnumerable<T> GetUnits<T>(UnitLookupOptions scope) where T : UnitBase, new();
		IEnumerable<IUnitUid> GetUnitUids<T>(UnitLookupOptions scope) where T : UnitBase, new();

		/// <summary>
		/// Returns the names of the units that directly or indirectly (through
		/// predecessors) refer the indicated unit (which must only be the first
		/// successor in the chain of successors for this method to be of any use).
		/// </summary>
		/// <remarks>The indicated unit name refers to lowest value for the unit's
		/// predecessor. I.e., if the unit's predecessor is version 5 of this unit,
		/// then this method will list dependent units of any version, including
		/// version 5.</remarks>
		/// <param name="unitName">The name of the unit to find the dependent units
		/// in question.</param>
		/// <returns>All dependent unit names</returns>
		IEnumerable<IUnitName> GetDependentUnits(IUnitName unitName);

		/// <summary>
		/// Returns the names of the units that directly or indirectly (through
		/// predecessors) refer the indicated unit (which must only be the first
		/// successor in the chain of successors for this method to be of any use).
		/// </summary>
		/// <remarks>The indicated unit name refers to lowest value for the unit's
		/// predecessor. I.e., if the unit's predecessor is version 5 of this unit,
		/// then this method will list dependent units of any version, including
		/// version 5.</remarks>
		/// <param name="unit">The unit to find the dependent units
		/// in question.</param>
		/// <returns>All dependent unit names</returns>
		IEnumerable<IUnitName> GetDependentUnits(UnitBase unit);
	}
}
