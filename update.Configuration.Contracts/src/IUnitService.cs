using System.Collections.Generic;
using System.Xml;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Contracts
{
	/// <summary>
	/// Each service is bound to one UnitType, which the UnitType property reports.
	/// </summary>
	public interface IUnitService
	{
        UnitType UnitType { get; }

        bool HasUnit(IUnitName unitName, UnitLookupOptions scope);

		/// <summary>
		/// GetUnit may return null when nothing is found; use HasUnit to check first.
		/// </summary>
		[CanBeNull]
		UnitBase GetUnit(IUnitName unitName, UnitLookupOptions scope);

		/// <summary>
		/// GetUnitUids is the cheaper listing, returning IDs without loading whole units.
		/// </summary>
		IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions);

		IEnumerable<UnitBase> GetUnits(UnitLookupOptions lookupOptions);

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

		/// <summary>
		/// Writes the unit to a writer supplied by the caller.
		/// </summary>
		void WriteUnitXml(XmlWriter writer, UnitBase unit);

		/// <summary>
		/// Commands are created here and are then executed and disposed by the caller.
		/// </summary>
		TCommand CreateCommand<TCommand>() where TCommand : IUnitCommand;
	}
}
