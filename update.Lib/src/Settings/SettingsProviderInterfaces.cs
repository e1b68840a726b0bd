using System.Collections.Generic;
using System.Globalization;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Settings;

namespace update.Lib.Settings
{
    /// <summary>
    /// A chain of <see cref="ISettingsProvider"/> instances read as one.
    /// </summary>
    public interface ISettingsManager
    {
        IList<ISettingsProvider> Providers { get; }

        T GetValueAs<T>(IServiceLocator services, string path, T defaultValue);

        T GetSettings<T>(IServiceLocator services, string parentSection = null) where T : new();
    }

    public interface IExceptionSettingsProvider
    {
        bool EnableStackTrace { get; }
    }

    public interface IWebSecuritySettingsProvider
    {
        bool DisableHsts { get; }
    }

    public interface IXslTransformationSettingsProvider
    {
        bool EnableScript { get; }

        bool EnableDocumentFunction { get; }
    }

    /// <summary>
    /// The culture of the settings (update.lib/Localization/Culture); unset, the caller's fallback.
    /// </summary>
    public class DefaultCultureInfoProvider : ICultureInfoProvider
    {
        private CultureInfo _cultureInfo;

        public CultureInfo CultureInfo
        {
            get { return _cultureInfo ?? CultureInfo.CurrentCulture; }
            set { _cultureInfo = value; }
        }

        public CultureInfo GetCultureInfo(CultureInfo fallback)
        {
            return _cultureInfo ?? fallback;
        }
    }
}

namespace update.Lib.Settings
{
    /// <summary>
    /// Marks the settings provider of the application's per-user settings.
    /// </summary>
    public interface IApplicationSettingsProvider
    {
    }

    /// <summary>
    /// How a <see cref="SettingAttribute"/> property is read: by default a class-typed property is
    /// read as a sub-section of settings; <see cref="Xml"/> reads the value as it is.
    /// </summary>
    public enum SettingsDeserializationType
    {
        Default,
        DeserializeAsSettings,
        Xml
    }
}
