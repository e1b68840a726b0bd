/*
 * Menu item unit service that adds a lookup by external key, plus update and delete.
 */
namespace update.Configuration.Contracts.Services
{
	public interface IMenuItemService: IUnitService<MenuItem>
	{
		MenuItem GetUnitByExternalKey(string externalKey, UnitLookupOptions scope);
		void UpdateUnit(MenuItem unit);
		void DeleteUnit(IUnitName unitName);
	}
}
