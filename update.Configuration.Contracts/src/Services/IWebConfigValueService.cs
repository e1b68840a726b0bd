/*
 * Web config value service that updates or deletes a value by its name.
 */
namespace update.Configuration.Contracts.Services
{
	public interface IWebConfigValueService: IUnitService<WebConfigValue>
	{
		void UpdateUnit(string valueName, string value);
		void DeleteUnit(string valueName);
	}
}
