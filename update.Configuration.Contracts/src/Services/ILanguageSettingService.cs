/*
 * Language setting unit service that adds a lookup by language uid.
 */
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services
{
	public interface ILanguageSettingService: IUnitService<LanguageSetting>
	{
		LanguageSetting GetUnit(LanguageUid languageUid);
	}
}
