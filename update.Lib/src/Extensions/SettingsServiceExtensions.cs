#define CODE_ANALYSIS
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using update.Lib.Contracts.Services;
using update.Lib.Settings;

namespace update.Lib.Extensions
{
	/// <summary>
	/// A set of convenience extension methods for the <see cref="ISettingsProvider"/> and <see cref="IXmlSettingsProvider"/> service types of this library.
	/// </summary>
	public static class SettingsServiceExtensions
	{
		/// <summary>
		/// Section paths are joined with "/" under this root. For example, LocalizationSection is
		/// "update.lib/Localization".
		/// </summary>
		public const string LibRootSection = "update.lib";
		public const string LocalizationSection = LibRootSection + "/Localization";
		public const string XslTransformationSection = LibRootSection + "/XslTransformation";
		public const string ExceptionSettingsSection = LibRootSection + "/ExceptionSettings";
		public const string WebSecuritySettingsSection = LibRootSection + "/WebSecuritySettings";

		/// <summary>
		/// Gets the 'update.lib' root section from the <see cref="IXmlSettingsProvider"/> provider.
		/// </summary>
		/// <param name="settings">This <see cref="IXmlSettingsProvider"/> provider.</param>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static XmlNode GetLibSection(this IXmlSettingsProvider settings)
		{
			// Returns the whole root section, with no sub-path appended.
			return settings.GetSection(LibRootSection);
		}

		internal static XmlNode GetLibSection(this IXmlSettingsProvider settings, string section)
		{
			// The section is appended after a "/". For example, "Foo" becomes "update.lib/Foo".
			return settings.GetSection(LibRootSection + "/" + section);
		}

		/// <summary>
		/// Gets the 'Localization' section from the <see cref="IXmlSettingsProvider"/> provider.
		/// </summary>
		/// <param name="settings">This <see cref="IXmlSettingsProvider"/> provider.</param>
		internal static XmlNode GetLocalizationSection(this IXmlSettingsProvider settings, string section)
		{
			// For example, section "Texts" resolves to "update.lib/Localization/Texts".
			return settings.GetSection(LocalizationSection + "/" + section);
		}

		/// <summary>
		/// Gets the 'XslTransformation' section from the <see cref="IXmlSettingsProvider"/> provider.
		/// </summary>
		/// <param name="settings">This <see cref="IXmlSettingsProvider"/> provider.</param>
		internal static XmlNode GetXslTransformationSection(this IXmlSettingsProvider settings, string section)
		{
			// For example, section "Cache" resolves to "update.lib/XslTransformation/Cache".
			return settings.GetSection(XslTransformationSection + "/" + section);
		}

		/// <summary>
		/// Gets the 'ExceptionSettings' section from the <see cref="IXmlSettingsProvider"/> provider.
		/// </summary>
		/// <param name="settings">This <see cref="IXmlSettingsProvider"/> provider.</param>
		internal static XmlNode GetExceptionSettingsSection(this IXmlSettingsProvider settings, string section)
		{
			// The same pattern applies under "update.lib/ExceptionSettings".
			return settings.GetSection(ExceptionSettingsSection + "/" + section);
		}

		/// <summary>
		/// Gets the 'WebSecuritySettings' section from the <see cref="IXmlSettingsProvider"/> provider.
		/// </summary>
		/// <param name="settings">This <see cref="IXmlSettingsProvider"/> provider.</param>
		internal static XmlNode GetWebSecuritySettingsSection(this IXmlSettingsProvider settings, string section)
		{
			// The same pattern applies under "update.lib/WebSecuritySettings".
			return settings.GetSection(WebSecuritySettingsSection + "/" + section);
		}

		/// <summary>
		/// Gets the configuration value specified by the <paramref name="path"/> as a <see cref="string"/>.
		/// </summary>
		/// <param name="settings">This <see cref="ISettingsProvider"/> provider.</param>
		/// <param name="services">The service container to use when searching for the inner <see cref="ISettingsProvider"/> provider.</param>
		/// <param name="path">The settings path.</param>
		public static string GetValueAsString(this ISettingsProvider settings, IServiceLocator services, string path)
		{
			// This is a direct cast, so the provider must return a string or null.
			return (string) settings.GetValueAs(services, path, typeof (string));
		}

		/// <summary>
		/// Extension method for <see cref="ISettingsProvider"/> providing typed access to the settings' values (true for all configuration objects derived from the <see cref="ISettingsProvider"/> interface).
		/// </summary>
		/// <typeparam name="T">Request the value retrieved from the configuration information to be "castable" to this specified type.</typeparam>
		/// <param name="settings">This <see cref="ISettingsProvider"/> provider.</param>
		/// <param name="services">The service container to use when searching for the inner <see cref="ISettingsProvider"/> provider.</param>
		/// <param name="path">The settings path.</param>
		public static T GetValueAs<T>(this ISettingsProvider settings, IServiceLocator services, string path)
		{
			// This is a direct cast. The returned value must already be a T, or null when T is a
			// reference type.
			return (T) settings.GetValueAs(services, path, typeof (T));
		}
	}
}
