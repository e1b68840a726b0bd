/*
 * Process-wide settings exposed through static properties: culture, XSL transformation flags, the
 * exception stack-trace flag and the HSTS flag. Each property goes through Instance, which lazily
 * builds a GlobalSettings from the IXmlSettingsProvider registered with the initialized
 * Application. Only a successful initialization is cached. Until then, every access constructs a
 * fresh instance with default providers, so reads made before the application is ready return
 * defaults and later reads pick up configured values. A reader-writer lock guards the one-time
 * creation.
 */
using System;
using System.Globalization;
using System.Threading;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Settings;
using update.Lib.Extensions;

namespace update.Lib.Settings
{
    public sealed class GlobalSettings
    {
        /// <summary>
        /// Set only after TryInitialize succeeds; stays null while the application or its settings
        /// provider is unavailable.
        /// </summary>
        private static GlobalSettings _instance;

        private static readonly ReaderWriterLockSlim _instanceLock
            = new ReaderWriterLockSlim();

        /// <summary>
        /// These defaults are returned when initialization cannot run. The culture provider also
        /// stays in place when no Culture element is configured.
        /// </summary>
        private GlobalSettings()
        {
            CultureInfoProvider = new DefaultCultureInfoProvider();
            XslTransformationSettingsProvider = new DefaultXslTransformationSettingsProvider();
            ExceptionSettingsProvider = new DefaultExceptionSettingsProvider();
            WebSecuritySettingsProvider = new DefaultWebSecuritySettingsProvider();
        }

        private static GlobalSettings Instance => LazyInitializeAndGetInstance();

        private ICultureInfoProvider CultureInfoProvider { get; set; }

        private IXslTransformationSettingsProvider XslTransformationSettingsProvider { get; set; }

        private IExceptionSettingsProvider ExceptionSettingsProvider { get; set; }

        private IWebSecuritySettingsProvider WebSecuritySettingsProvider { get; set; }

        /// <summary>
        /// Each static property resolves Instance separately, so two reads made before
        /// initialization can come from different default instances.
        /// </summary>
        public static CultureInfo CultureInfo => Instance.CultureInfoProvider.CultureInfo;

        public static CultureInfo CultureInfoInvariantFallback => Instance.CultureInfoProvider.GetCultureInfo(CultureInfo.InvariantCulture);

        public static IXslTransformationSettingsProvider XslTransformationSettings => Instance.XslTransformationSettingsProvider;

        public static IExceptionSettingsProvider ExceptionSettings => Instance.ExceptionSettingsProvider;

        public static IWebSecuritySettingsProvider WebSecuritySettings => Instance.WebSecuritySettingsProvider;

        public static CultureInfo CultureInfoCurrentFallback => Instance.CultureInfoProvider.GetCultureInfo(CultureInfo.CurrentCulture);

        private static bool TryInitialize(GlobalSettings globalSettings)
        {
            // Both the application and an IXmlSettingsProvider are required; without either, the
            // caller receives uncached defaults.
            var serviceLocator = Application.IsInitialized ? Application.Current : null;
            if (serviceLocator == null) return false;

            var settings = serviceLocator.TryGet<IXmlSettingsProvider>();
            if (settings == null) return false;

            // An unknown culture name throws from here, and the exception propagates out of
            // Instance after the write lock is released.
            InitializeLocalization(globalSettings, settings);
            InitializeXslTransformationSettings(globalSettings, settings);
            InitializeExceptionSettings(globalSettings, settings);
            InitializeWebSecuritySettings(globalSettings, settings);

            return true;
        }

        private static void InitializeWebSecuritySettings(GlobalSettings globalSettings, IXmlSettingsProvider settings)
        {
            var disableHstsSection = settings.GetWebSecuritySettingsSection("DisableHSTS");

            var webSecuritySettings = new DefaultWebSecuritySettingsProvider();

            if (disableHstsSection != null)
            {
                // Only the text TRUE, in any letter case, enables the flag. Any other text sets
                // false, and a missing element keeps the bool default of false.
                webSecuritySettings.DisableHsts = string.Compare(disableHstsSection.InnerText, "TRUE", StringComparison.InvariantCultureIgnoreCase) == 0;
            }

            globalSettings.WebSecuritySettingsProvider = webSecuritySettings;
        }

        private static void InitializeExceptionSettings(GlobalSettings globalSettings, IXmlSettingsProvider settings)
        {
            var enableStackTraceSection = settings.GetExceptionSettingsSection("EnableStackTrace");

            var exceptionSettings = new DefaultExceptionSettingsProvider();
            
            if (enableStackTraceSection != null)
            {
                // Same rule as DisableHSTS: "True" enables the flag, while "yes" or "1" do not.
                exceptionSettings.EnableStackTrace = string.Compare(enableStackTraceSection.InnerText, "TRUE", StringComparison.InvariantCultureIgnoreCase) == 0;
            }

            globalSettings.ExceptionSettingsProvider = exceptionSettings;
        }

        private static void InitializeXslTransformationSettings(GlobalSettings globalSettings, IXmlSettingsProvider settings)
        {
            var enableScriptSection = settings.GetXslTransformationSection("EnableScript");
            var enableDocumentSection = settings.GetXslTransformationSection("EnableDocumentFunction");

            var xslTransformationSettings = new DefaultXslTransformationSettingsProvider();

            if (enableScriptSection != null)
            {
                xslTransformationSettings.EnableScript = string.Compare(enableScriptSection.InnerText, "TRUE", StringComparison.InvariantCultureIgnoreCase) == 0;
            }
            if (enableDocumentSection != null)
            {
                xslTransformationSettings.EnableDocumentFunction = string.Compare(enableDocumentSection.InnerText, "TRUE", StringComparison.InvariantCultureIgnoreCase) == 0;
            }

            globalSettings.XslTransformationSettingsProvider = xslTransformationSettings;
        }

        private static void InitializeLocalization(GlobalSettings globalSettings, IXmlSettingsProvider settings)
        {
            var cultureSection = settings.GetLocalizationSection("Culture");
            // Without a Culture element, the provider from the constructor stays in place.
            if (cultureSection == null) return;

            var defaultCultureInfoProvider = new DefaultCultureInfoProvider();

            switch (cultureSection.InnerText.ToUpperInvariant())
            {
                // CURRENT keeps whatever culture the fresh DefaultCultureInfoProvider starts with.
                case "CURRENT":
                    break;

                case "INVARIANT":
                    defaultCultureInfoProvider.CultureInfo = CultureInfo.InvariantCulture;
                    break;

                default:
                    // Any other value is treated as a culture name and upper-cased first, e.g.
                    // "de-de" looks up "DE-DE". An unknown name throws CultureNotFoundException.
                    defaultCultureInfoProvider.CultureInfo = CultureInfo.GetCultureInfo(cultureSection.InnerText.ToUpperInvariant());
                    break;
            }
            
            globalSettings.CultureInfoProvider = defaultCultureInfoProvider;
        }

        private static GlobalSettings LazyInitializeAndGetInstance()
        {
            try
            {
                // ReSharper disable once InconsistentlySynchronizedField
                _instanceLock.EnterReadLock();

                // Fast path: once an instance is cached, readers share the read lock and never
                // contend for the write lock.
                if (_instance != null)
                {
                    return _instance;
                }
            }
            finally
            {
                _instanceLock.ExitReadLock();
            }

            try
            {
                _instanceLock.EnterWriteLock();

                // Rechecked because another thread may have cached an instance between releasing
                // the read lock and taking the write lock.
                if (_instance != null) return _instance;

                var globalSettings = new GlobalSettings();
                if (TryInitialize(globalSettings))
                {
                    _instance = globalSettings;
                    return _instance;
                }

                // Initialization failed, so this hands back defaults without caching them, and the
                // next access tries again.
                return globalSettings;
            }
            finally
            {
                _instanceLock.ExitWriteLock();
            }
        }
    }
}
