/*
 * Default user setting unit service that adds an update taking only the unit.
 */
namespace update.Configuration.Contracts.Services
{
	public interface IDefaultUserSettingService: IUnitService<DefaultUserSetting>
	{
		void UpdateUnit(DefaultUserSetting unit);
	}
}
