/*
 * Filter unit service that adds a per-info-area unit list plus scoped update and delete.
 */
namespace update.Configuration.Contracts.Services
{
	public interface IFilterService: IUnitService<Filter>
	{
		UnitList GetUnitList(string infoAreaId, UnitLookupOptions unitLookupScope);
		void UpdateUnit(Filter unit, UnitLookupOptions scope);
		void DeleteUnit(IUnitName unitName, UnitLookupOptions scope);
	}
}
