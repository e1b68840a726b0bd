/*
 * Expand unit service that also reads the menu default action string for a name and scope.
 */
namespace update.Configuration.Contracts.Services
{
	public interface IExpandService: IUnitService<Expand>
	{
		string GetMenuDefaultAction(string name, UnitLookupOptions scope);
	}
}
