/*
 * Adds a GetValueAs overload that calls the settings manager's own GetValueAs, passing default(T)
 * as an extra last argument.
 */
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Settings;

namespace update.Lib.Extensions
{
	public static class SettingsManagerExtensions
	{
		public static T GetValueAs<T>([NotNull] this ISettingsManager settingsManager, IServiceLocator services, string path)
		{
			// That argument is null when T is a reference type and 0 when T is int.
			return settingsManager.GetValueAs(services, path, default(T));
		}
	}
}
