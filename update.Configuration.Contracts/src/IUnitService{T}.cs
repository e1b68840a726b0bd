using System.Collections.Generic;
using System.Xml;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Contracts
{
	///<summary>
	///Provides access to unit.
	///</summary>
	///<typeparam name="T">The type of unit served by this unit service.</typeparam>
	public interface IUnitService<T>: IUnitService where T: UnitBase, new()
	{
		///<summary>
		///Gets the unit with the given name.
		///</summary>
		///<param name="unitName">The name of the unit to get.</param>
		///<param name="scope">Server-side scope to use to to find unit.</param>
		///<returns>The newly created unit, or null if none can be found with the given name.</returns>
		[CanBeNull] T GetUnit(IUnitName unitName, UnitLookupOptions scope);

		///<summary>
		///Gets all units that are available.
		///</summary>
		///<returns>List of all units that are available.</returns>
		IEnumerable<T> GetUnits(UnitLookupOptions lookupOptions);
		
		///<summary>
		///Gets a list of units that are dependent on the given unit - for example cross references.
		///</summary>
		///<param name="unit">The unit to find dependent units for.</param>
		///<returns>List of all units that are dependent on the given unit.</returns>
		IEnumerable<IUnitName> GetDependentUnits(T unit);

		///<summary>
		///Writes the definition of the given unit to the given <see cref="XmlWriter"/>.
		///</summary>
		///<param name="writer">The <see cref="XmlWriter"/> to write the unit defintion to.</param>
		///<param name="unit">The unit to write to the <paramref name="writer"/>.</param>
		void WriteUnitXml(XmlWriter writer, T unit);
	}
}
