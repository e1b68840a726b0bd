/*
 * Holds the settings section name as an assembly-internal constant.
 */
namespace update.Web.Base
{
	internal static class SettingsMeta
	{
		public const string Section = "update.web.base";
	}
}
