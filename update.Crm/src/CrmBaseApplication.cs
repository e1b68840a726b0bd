/*
 * Hosts the CRM base application and drives its start and stop. Initialization reads the CrmBase
 * settings section and resolves the system and core system folders. It also merges reserved user
 * credentials from an inline Users element or an encrypted users file with settings-based users,
 * and both a 'Default' and a 'Special' type must be present. Loading instantiates the core
 * application type named in the core settings section, gives it settings and logging providers,
 * logs in with the 'Default' credentials and copies the enterprise flag. A non-fatal unload logs
 * out of the core and unregisters services, while a fatal one only drops references. Several
 * setters refuse changes once the Loaded state is reached.
 */
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using update.Crm.Base.Extensions;
using update.Crm.Catalogs;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Json;
using update.Crm.Settings;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Cryptography;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Settings;
using update.Lib.Xml;
using CoreApplicationType = update.Crm.Core.Contracts.ApplicationType;
using CoreErrorCode = update.Crm.Core.Contracts.ErrorCode;
using CoreException = update.Crm.Core.Contracts.CoreException;
using ICoreApplication = update.Crm.Core.Contracts.IApplication;
using ILoggingProvider = update.Crm.Core.Contracts.ILoggingProvider;
using LoginRequest = update.Crm.Core.Contracts.LoginRequest;
using CrmBaseLoginRequest = update.Crm.Contracts.LoginRequest;
using ISettingsProvider = update.Crm.Core.Contracts.ISettingsProvider;
using IConfigurationSession = update.Configuration.Contracts.IConfigurationSession;
using ConfigLoginRequest = update.Configuration.Contracts.LoginRequest;
using ConfigApplicationType = update.Configuration.Contracts.ApplicationType;
using ErrorUids = update.Crm.Contracts.ErrorUids;
using ISession = update.Lib.Contracts.ISession;
using Process = System.Diagnostics.Process;

namespace update.Crm
{
    /// <summary>
    ///   This is the main application class of the CrmBase assembly. It manages the main application
    ///   tasks like constructing the application, performing application startup and shutdown.
    /// </summary>
    [Export(typeof(ICrmBaseApplication))]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    internal sealed class CrmBaseApplication :
        ApplicationBase<ICrmBaseApplication>, ICrmBaseApplication, ILanguageUidProvider
    {
        /// <summary>
        ///   The fixed relative name of the system folder.
        /// </summary>
        public const string SystemFolderName = "system";

        /// <summary>
        /// Stays Terminal unless LoadSettings finds a configured application type or the setter
        /// changes it before loading.
        /// </summary>
        private ApplicationType _applicationType = CoreApplicationType.Terminal;
        /// <summary>
        /// German is the fallback when the settings carry no default language. The value is sent to
        /// the core as both code and number during Login.
        /// </summary>
        private LanguageUid _defaultLanguage = new LanguageUid(LanguageCode.German);
        /// <summary>
        /// Cached result of BuildSettingsPath. It is filled on first access to SettingsPath.
        /// </summary>
        private string _settingsPath;
        /// <summary>
        /// Set by LoadApplication and cleared on unload or on a failed Login. While it is set,
        /// StationNumber reads through it.
        /// </summary>
        private ICoreApplication _coreApplication;
        /// <summary>
        /// -1 marks "not configured". Login pushes the value to the core only when it is greater
        /// than zero.
        /// </summary>
        private int _stationNumber = -1;
        /// <summary>
        /// Maps user type to credentials and is rebuilt on each LoadSettings run. It uses the
        /// default comparer, so type lookups here are case-sensitive.
        /// </summary>
        private Dictionary<string, ICredentials> _reservedUserCredentials;
        /// <summary>
        /// Lazily built cache for ReservedUserNames, derived from the credential map.
        /// </summary>
        private string[] _reservedUserNames;
        /// <summary>
        /// Lazily built cache for SpecialUserNames, derived from the credential map.
        /// </summary>
        private IDictionary<string, string> _specialUserNames;
        /// <summary>
        /// Either imported or created in LoadSettings. The core section can fill its catalog
        /// options when the settings leave them unset.
        /// </summary>
        private CrmBaseApplicationSettings _settings;
        /// <summary>
        /// Absolute path of the system folder, set during LoadSettings. SystemPath throws while
        /// this is still null.
        /// </summary>
        private string _systemPath;
        /// <summary>
        /// Optional absolute path that Login sends to the core. It is null when no CoreSystemPath
        /// is configured.
        /// </summary>
        private string _coreSystemPath;

        /// <summary>
        ///   Initializes a new instance of the <see cref="CrmBaseApplication"/> class.
        /// </summary>
        public CrmBaseApplication()
        {
            // Sets the application's service scope. Sessions get their own scope in
            // CreateUserSession.
            ServiceScope = (ServiceScope)"update/Application/CrmBase";
        }

        /// <summary>
        ///   Gets or sets special application settings.
        /// </summary>
        [Import]
        public CrmBaseApplicationSettings Settings
        {
            get { return _settings; }
            set
            {
                // LoadSettings and CreateCrmCoreApplication have already read the settings by the
                // time the state is Loaded, so replacing them afterwards is rejected.
                if (IsLoaded)
                {
                    throw new InvalidOperationException(
                        "The station number cannot be changed once the application has reached the 'Loaded' state.");
                }
                _settings = value;
            }
        }

        /// <summary>
        ///   Gets or sets the CRM application type.
        /// </summary>
        public ApplicationType ApplicationType
        {
            get { return _applicationType; }
            set
            {
                // The type is only sent to the core in Login, so a later change would not reach
                // the running core and is refused.
                if (IsLoaded)
                {
                    throw new InvalidOperationException(
                        "The application type cannot be changed once the application has reached the 'Loaded' state.");
                }

                _applicationType = value;
            }
        }

        /// <summary>
        ///   Gets the vertical type.
        /// </summary>
        public VerticalType Vertical { get; private set; }

        /// <summary>
        ///   Gets the application's version in a human readable format.
        /// </summary>
        public string VersionString
        {
            // Goes through CoreApplication, so it throws InvalidOperationException before the
            // Loaded state.
            get { return BuildVersionString(VersionStringType.Path); }
        }

        /// <summary>
        ///   Gets the path to the application's settings directory.
        /// </summary>
        public string SettingsPath
        {
            // Computed once on first access and then reused. The value depends only on where the
            // settings file was loaded from.
            get { return _settingsPath ?? (_settingsPath = BuildSettingsPath()); }
        }

        /// <summary>
        ///   Gets the path to the application's system directory.
        /// </summary>
        public string SystemPath
        {
            get
            {
                // The field is assigned in LoadSettings during InitApplication, so earlier reads
                // fail here.
                if (_systemPath == null)
                {
                    throw new InvalidOperationException(
                        "Property 'SystemPath' must not be accessed before the application has been initialized.");
                }

                return _systemPath;
            }
        }

        /// <summary>
        ///   Gets a dynamic lookup table for special users (type => name).
        /// </summary>
        public IDictionary<string, string> SpecialUserNames
        {
            get
            {
                // Double-checked locking: the field is read once without the lock and checked
                // again inside it, so the table is built only once. Keys compare without case, so
                // "default" and "Default" return the same user name.
                IDictionary<string, string> result = _specialUserNames;
                if (result == null)
                {
                    lock (this)
                    {
                        if (_specialUserNames == null)
                        {
                            result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                            if (_reservedUserCredentials != null)
                            {
                                foreach (var entry in _reservedUserCredentials)
                                {
                                    result.Add(entry.Key, entry.Value.UserName);
                                }
                            }

                            _specialUserNames = result;
                        }

                        result = _specialUserNames;
                    }
                }

                return result;
            }
        }

        /// <summary>
        ///   Gets all names of users that are reserved for internal purposes.
        /// </summary>
        public IEnumerable<string> ReservedUserNames
        {
            get
            {
                // Uses the same double-checked pattern as SpecialUserNames, caching the distinct
                // names as an array.
                string[] result = _reservedUserNames;
                if (result == null)
                {
                    lock (this)
                    {
                        if (_reservedUserNames == null)
                        {
                            // "SU" is always listed first, followed by each distinct user name in
                            // dictionary order. For example, Default→"crm" and Special→"crm" give
                            // {"SU", "crm"}.
                            var userNames = new List<string> { "SU" };

                            if (_reservedUserCredentials != null)
                            {
                                foreach (ICredentials credentials in _reservedUserCredentials.Values)
                                {
                                    if (!userNames.Contains(credentials.UserName))
                                    {
                                        userNames.Add(credentials.UserName);
                                    }
                                }

                                result = _reservedUserNames = userNames.ToArray();
                            }
                        }

                        result = _reservedUserNames;
                    }
                }

                return result;
            }
        }

        /// <summary>
        ///   Gets the default language.
        /// </summary>
        public LanguageUid DefaultLanguage
        {
            get { return _defaultLanguage; }
        }

        /// <summary>
        ///   Gets a value indicating whether this instance is the Enterprise Version.
        /// </summary>
        /// <value>
        ///   <c>True</c> if this instance is the Enterprise Version; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnterpriseVersion
        {
            // Reads the static flag that InitEnterpriseVersion writes during loading.
            get { return Application.IsEnterpriseVersion; }
        }

        /// <summary>
        ///   Gets a value indicating whether the application is in state <see cref="ComponentState.Loaded"/>.
        /// </summary>
        public bool IsLoaded
        {
            get { return State == ComponentState.Loaded; }
        }

        /// <summary>
        ///   Gets or sets the workstation number.
        /// </summary>
        public int StationNumber
        {
            get
            {
                // Once the core exists its number wins, which may be the value Login pushed into
                // it. Before that, the configured or assigned field is returned.
                return (_coreApplication != null) ? _coreApplication.StationNumber : _stationNumber;
            }

            set
            {
                // Login has already pushed the number to the core by the time the state is Loaded,
                // so later changes are refused.
                if (IsLoaded)
                {
                    throw new InvalidOperationException(
                        "The station number cannot be changed once the application has reached the 'Loaded' state.");
                }

                _stationNumber = value;
            }
        }

        /// <summary>
        ///   Constructs a version string from the assemblies that make up the CRM components.
        /// </summary>
        /// <param name="versionStringType">
        ///   The version string type.
        /// </param>
        /// <returns>
        ///   The application's version string.
        /// </returns>
        public string BuildVersionString(VersionStringType versionStringType)
        {
            // Throws before the Loaded state because it reads through CoreApplication.
            return CoreApplication.GetVersionString(versionStringType);
        }

        /// <summary>
        ///   Creates a session for the given user type.
        /// </summary>
        /// <returns>
        ///   An open session object.
        /// </returns>
        public override ISession CreateSession(IServiceContainer serviceContainer, string userType)
        {
            // Forwards to CreateUserSession, so the same argument checks and login failures apply.
            return CreateUserSession(serviceContainer, userType);
        }

        /// <summary>
        ///   Tries to create a configuration session from the given session object.
        /// </summary>
        public override void CreateConfigurationSession(ISession session, string userType)
        {
            // Sessions that are not CRM base sessions are ignored without an error.
            var crmSession = session as ICrmBaseSession;
            if (crmSession == null)
            {
                return;
            }

            // The CRM session must already be logged in, because its language, user name and rep
            // group are copied into the configuration login.
            IConfigurationSession configSession = crmSession.Services.Get<IConfigurationSession>();
            configSession.Login(
                new ConfigLoginRequest
                    {
                        ApplicationType = ConfigApplicationType.CrmBaseApplication,
                        CrmLanguage = crmSession.Language,
                        RepGroupId = crmSession.User.RepGroupId,
                        UserName = crmSession.User.UserName
                    });
        }

        /// <summary>
        ///   Creates a new session by logging into the core application.
        /// </summary>
        /// <param name="userType">
        ///   The type of the user (such as 'Default', 'System' etc).
        /// </param>
        /// <returns>
        ///   The created session object.
        /// </returns>
        public ICrmBaseSession CreateUserSession(IServiceContainer serviceContainer, string userType)
        {
            if (userType == null)
            {
                throw new ArgumentNullException("userType");
            }

            ICredentials credentials;
            // The type must be a key in the reserved credential map, matched with case. Unknown
            // types produce an ArgumentException that names the users file.
            if (!_reservedUserCredentials.TryGetValue(userType, out credentials))
            {
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "A user with type '{0}' has not been configured! Please check file 'users.xml'.",
                        userType),
                    "userType");
            }

            // The session scope is begun before the session is created, so the session is resolved
            // within that scope.
            serviceContainer.BeginScope((ServiceScope)"update/Session/CrmBase");
            ICrmBaseSession session = serviceContainer.Create<ICrmBaseSession>();

            // The language is left Invalid, and the options ask for it to be taken from the
            // database and for the session to remain open.
            var request = new CrmBaseLoginRequest
                {
                    LoginName = credentials.UserName,
                    Password = credentials.Password,
                    Language = LanguageUid.Invalid,
                    Options = LoginOptions.DetermineLanguageFromDatabase | LoginOptions.RemainOpen,
                    UserType = userType
                };

            // Login failures propagate to the caller, and the session is not returned in that
            // case.
            session.Login(request);

            return session;
        }

        /// <summary>
        ///   Builds the default locale settings from the host system's locale.
        /// </summary>
        /// <returns>
        ///   The default locale settings.
        /// </returns>
        public Crm.Core.Contracts.LocaleSettings BuildDefaultLocaleSettings()
        {
            // Throws before the Loaded state because it reads through CoreApplication.
            return CoreApplication.GetLocaleSettings();
        }

        internal ICoreApplication CoreApplication
        {
            get
            {
                // Code that runs during LoadApplication uses _coreApplication directly, because
                // the state is not yet Loaded there and this getter would throw.
                if (!IsLoaded)
                {
                    throw new InvalidOperationException(
                        "The core application must not be accessed before the application reached the loaded state.");
                }

                return _coreApplication;
            }
        }

        private ICoreApplication CreateCrmCoreApplication()
        {
            // The update.crm.core section is required. Without it, loading fails with a
            // MissingSettings error.
            XmlNode nodeCoreApplication = Services.Get<IXmlSettingsProvider>().GetCrmCoreSection();
            if (nodeCoreApplication == null)
            {
                throw new CrmBaseException(
                    ErrorUids.Default.MissingSettings,
                    string.Format(
                        CultureInfo.InvariantCulture, "Missing section '{0}' in settings file.", "update.crm.core"));
            }

            // Ensure a correct %PATH% by appending the system directory:
            string fullModuleDirectoryName = SystemPath;
            // Appends the system folder to the process PATH unless it is already the last entry,
            // compared without case. For example, "C:\A" plus "D:\crm\system" becomes
            // "C:\A;D:\crm\system", and a second call leaves it unchanged. Only the process-level
            // variable is changed.
            string envPath = Environment.GetEnvironmentVariable("PATH");
            if (string.IsNullOrEmpty(envPath))
            {
                envPath = fullModuleDirectoryName;
            }
            else if (!envPath.EndsWith(";" + fullModuleDirectoryName, StringComparison.CurrentCultureIgnoreCase))
            {
                envPath = envPath + ";" + fullModuleDirectoryName;
            }

            Environment.SetEnvironmentVariable("PATH", envPath, EnvironmentVariableTarget.Process);

            // Ensure current directory:
            Environment.CurrentDirectory = fullModuleDirectoryName;

            // Instantiate the core application instance:
            string coreApplicationType = nodeCoreApplication.RequireAttributeValue("type");
            // Creates the core by type name. A type that does not implement the core interface
            // gives null from the cast and an ArgumentException below.
            var coreApplication = ActivatorTools.CreateInstance(coreApplicationType) as ICoreApplication;
            if (coreApplication == null)
            {
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "The type '{0}' does not implement interface update.Crm.Core.net.core.IApplication.",
                        coreApplicationType));
            }

            // Core settings provider:
            var coreSettingsProvider = Services.TryGet<ISettingsProvider>();
            // A provider registered as a service takes precedence. Otherwise a Settings child
            // element yields an XML-backed provider. With neither, the core's provider is left as
            // it was.
            if (coreSettingsProvider == null)
            {
                XmlNode nodeSettings = nodeCoreApplication.SelectSingleNode("Settings");
                if (nodeSettings != null)
                {
                    coreSettingsProvider = new CoreXmlSettingsProvider(nodeSettings);
                }
            }

            // Only an actual provider is logged and assigned.
            if (coreSettingsProvider != null)
            {
                Log.Current.Info(
                    LogFacilities.Default,
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "The custom settings provider '{0}' has been activated.",
                        coreSettingsProvider.GetType().FullName));
                coreApplication.SettingsProvider = coreSettingsProvider;
            }

            // Core logging provider:
            var coreLoggingProvider = Services.TryGet<ILoggingProvider>();
            // A registered logging provider takes precedence. Otherwise the built-in adapter is
            // used unless a DisableCoreApplicationLogging element is present.
            if (coreLoggingProvider == null)
            {
                bool activateOwnLoggingProvider = true;
                if (nodeCoreApplication.SelectSingleNode("DisableCoreApplicationLogging") != null)
                {
                    activateOwnLoggingProvider = false;
                }

                if (activateOwnLoggingProvider)
                {
                    coreLoggingProvider = new DefaultCoreLoggingProvider();
                }
            }

            // Assigned even when null, so disabling logging leaves the core without a provider.
            coreApplication.LoggingProvider = coreLoggingProvider;

            // Enable/disable profiling:
            XmlNode nodeProfiling = nodeCoreApplication.SelectSingleNode("EnableProfiling");
            // Profiling is touched only when an EnableProfiling element exists. Without one, the
            // core keeps its own setting.
            if (nodeProfiling != null)
            {
                bool isEnabled = nodeProfiling.GetElementAs("value", true);
                coreApplication.Diagnostics.EnableProfiling = isEnabled;
                Log.Current.Info(LogFacilities.Default, isEnabled ? "Profiling has been enabled" : "Profiling has been disabled");
            }

            // A value already present in the settings wins over the core section. Enum.Parse is
            // case-sensitive here and throws on unknown names, which aborts loading.
            if (!Settings.DefaultCatalogSortType.HasValue)
            {
                string sortType = nodeCoreApplication.GetElementText("CatalogSortType");
                if (!string.IsNullOrEmpty(sortType))
                {
                    Settings.DefaultCatalogSortType =
                        (CatalogSortType)Enum.Parse(typeof(CatalogSortType), sortType);
                    Log.Current.Info(
                        LogFacilities.Default,
                        string.Format(
                            CultureInfo.CurrentCulture,
                            "Catalog sort type has been set to '{0}'.",
                            Settings.DefaultCatalogSortType.Value));
                }
            }

            // A settings value again wins over the core section. XmlConvert.ToBoolean accepts
            // "true", "false", "1" and "0" and throws FormatException on anything else.
            if (!Settings.ShowTenantInCatalogText.HasValue)
            {
                string showTenant = nodeCoreApplication.GetElementText("ShowTenantInCatalogText");
                if (!string.IsNullOrEmpty(showTenant))
                {
                    Settings.ShowTenantInCatalogText = XmlConvert.ToBoolean(showTenant);
                    Log.Current.Info(
                        LogFacilities.Default,
                        string.Format(
                            CultureInfo.CurrentCulture,
                            "ShowTenantInCatalogText has been set to {0}.",
                            Settings.ShowTenantInCatalogText.Value));
                }
            }

            // The caller registers this instance as a service and logs in with it.
            return coreApplication;
        }

        /// <summary>
        /// Serves the configured default language as the provider language.
        /// </summary>
        LanguageUid ILanguageUidProvider.Language
        {
            get { return DefaultLanguage; }
        }

        /// <summary>
        /// Handlers are discarded and the event is never raised, since the language does not change
        /// after loading.
        /// </summary>
        event EventHandler ILanguageUidProvider.LanguageChanged
        {
            add { }
            remove { }
        }

        [NotNull]
        public bool TryGetSpecialUserCredentials(string userType, out ICredentials credentials)
        {
            // A case-sensitive lookup by user type that does not throw, unlike CreateUserSession.
            return _reservedUserCredentials.TryGetValue(userType, out credentials);
        }

        [NotNull]
        public PasswordPolicy GetPasswordPolicy(string userName)
        {
            // Throws before the Loaded state because it reads through CoreApplication.
            return CoreApplication.GetPasswordPolicy(userName);
        }

        protected override void InitApplication()
        {
            // The base initialization runs first. LoadSettings must then run before anything that
            // reads the system path, the core system path or the credentials.
            base.InitApplication();

            LoadSettings();

            Log.Current.Info(LogFacilities.Default, string.Format(CultureInfo.CurrentCulture, "System path was set to '{0}'.", _systemPath));
            Log.Current.Info(LogFacilities.Default, string.Format(CultureInfo.CurrentCulture, "Default language was set to '{0}'.", _defaultLanguage));
            Log.Current.Info(LogFacilities.Default, string.Format(CultureInfo.CurrentCulture, "Application type was set to '{0}'.", _applicationType));
            Log.Current.Info(LogFacilities.Default, string.Format(CultureInfo.CurrentCulture, "Core system path was set to '{0}'.", _coreSystemPath));

            Assembly crmBaseAssembly = GetType().Assembly;

            // Registers this instance as the language provider. UninitializeApplication removes it
            // again.
            Services.Add<ILanguageUidProvider>(this);
            Services.Get<IServiceFactory>().RegisterInfoAreas(crmBaseAssembly, true);
            // Fixed catalogs are registered for the Automotive vertical here, independent of the
            // configured Vertical.
            FixedCatalogTools.RegisterFixedCatalogs(Services.Get<IVerticalService>(), typeof(FixedCatalog).Assembly, VerticalType.Automotive);
            Services.Get<ISettingsManager>().Providers.Add(new CoreSettingsProvider());

            // These registrations are undone in UnloadApplication unless the shutdown is fatal.
            BuiltInJsonSerializers.Register();
            BuiltInJsonDeserializers.Register();
        }

        protected override void LoadApplication()
        {
            // Order matters. The core is created using the SystemPath from initialization and
            // registered, then Login signs in, and InitEnterpriseVersion then reads the flag from
            // the logged-in core.
            _coreApplication = CreateCrmCoreApplication();
            Services.Add<ICoreApplication>(typeof(ICoreApplication), _coreApplication);

            Login();
            InitEnterpriseVersion();

            // Expressions and error messages are registered only after a successful core login.
            Expressions.Register(Services.Get<IExpressionsService>());

            Base.ErrorMessages.Register(Services);
        }

        protected override Exception BuildStartupException(ComponentState to, Exception error)
        {
            // Any startup failure is wrapped the same way, whatever state transition was
            // attempted.
            return new ApplicationStartupFailureException(error);
        }

        protected override void OnLoaded()
        {
            // Make sure that the database service is available for diagnostics even if
            // if the database service has not been accessed for some reason:
            Services.Get<IDatabaseService>();

            Log log = Log.Current;
            // The profile snapshot is written only when trace-level diagnostics logging is on,
            // because building it is skipped otherwise.
            if (log.IsLogged(LogFacilities.Diagnostics, LogLevel.Trace))
            {
                IDiagnosticsService diagnostics = Services.Get<IDiagnosticsService>();
                using (var writer = new StringWriter(CultureInfo.CurrentCulture))
                {
                    diagnostics.WriteProfileSnapshot(writer);
                    log.Debug(LogFacilities.Diagnostics, writer.ToString());
                }
            }
        }

        protected override void UnloadApplication(ComponentShutdownReason reason)
        {
            // On a fatal shutdown no logout is tried and only the reference is dropped.
            if (reason == ComponentShutdownReason.Fatal)
            {
                _coreApplication = null;
                return;
            }

            BuiltInJsonSerializers.Unregister();
            BuiltInJsonDeserializers.Unregister();

            // The core is unregistered before logout, so later service lookups no longer reach it.
            Services.Remove<ICoreApplication>();

            Log log = Log.Current;

            // The null check covers a reference that was already cleared.
            if (_coreApplication != null)
            {
                try
                {
                    log.Info(LogFacilities.Default, "Performing core application logout.");

                    _coreApplication.Logout();
                    _coreApplication.SettingsProvider = null;
                    _coreApplication.LoggingProvider = null;

                    log.Info(LogFacilities.Default, "Core application logout performed.");
                }
                catch (Exception error)
                {
                    // Corrupting-state exceptions are rethrown. Any other logout error is logged,
                    // unloading continues and the reference is still cleared.
                    if (error.IsCorruptingState())
                    {
                        throw;
                    }

                    log.Error(LogFacilities.Default, "Core application logout failed with an exception. Continuing ...", error);
                }

                _coreApplication = null;
            }
        }

        protected override void UninitializeApplication(ComponentShutdownReason reason)
        {
            // A fatal shutdown leaves the service registrations in place.
            if (reason == ComponentShutdownReason.Fatal)
            {
                return;
            }

            Services.Remove<ILoggingProvider>();
            Services.Remove<ICrmBaseApplication>();
            Services.Remove<ILanguageUidProvider>();
        }

        private void LoadSettings()
        {
            // Creates default settings when none was imported.
            if (_settings == null)
            {
                _settings = new CrmBaseApplicationSettings();
            }

            XmlNode nodeSettings = Services.Get<IXmlSettingsProvider>().GetCrmBaseSection();

            CrmBaseApplicationSettings settings = _settings;
            // The section is merged into the settings. Each ValueOrDefault keeps the current field
            // when the setting is absent, so without a StationNumber the value stays -1 or
            // whatever the setter assigned.
            settings.ExtendFrom(nodeSettings);

            Vertical = settings.Vertical.ValueOrDefault(Vertical);
            _stationNumber = settings.StationNumber.ValueOrDefault(_stationNumber);

            _applicationType = settings.ApplicationType.ValueOrDefault(_applicationType);
            _defaultLanguage = settings.DefaultLanguage.ValueOrDefault(_defaultLanguage);

            // Only an explicit value changes the limit on communication processes.
            if (settings.MaxCommunicationProcesses.HasValue)
            {
                ExecuteCommunicationCommand.SetMaxSyncProcesses(settings.MaxCommunicationProcesses.Value);
            }

            string appBaseDirectory = AppDomain.CurrentDomain.BaseDirectory;

            // A relative SystemPath is resolved against the application base directory after its
            // environment variables are expanded. An empty value falls through to the folder
            // search.
            string systemPath = settings.SystemPath;
            if (systemPath != null)
            {
                systemPath = MakePath(appBaseDirectory, systemPath);
            }

            if (string.IsNullOrEmpty(systemPath))
            {
                systemPath = FindSystemFolder(appBaseDirectory);
            }

            _systemPath = systemPath;

            string coreSystemPath = settings.CoreSystemPath;
            // An empty or missing CoreSystemPath leaves the field null.
            _coreSystemPath = !string.IsNullOrEmpty(coreSystemPath)
                ? MakePath(appBaseDirectory, coreSystemPath)
                : null;

            // A fresh map each time, so entries from an earlier run are not kept.
            _reservedUserCredentials = new Dictionary<string, ICredentials>();

            // First configure users via XML element:
            IEnumerable<KeyValuePair<string, ICredentials>> configuredCredentials =
                LoadReservedUsers(nodeSettings);
            if (configuredCredentials != null)
            {
                _reservedUserCredentials.MixIn(configuredCredentials);
            }

            // Then configure users via settings (which override or extend the XML element):
            if (_settings.Users != null)
            {
                _reservedUserCredentials.MixIn(_settings.Users);
            }

            // Make sure that 'Default' users is configured:
            if (!_reservedUserCredentials.ContainsKey("Default"))
            {
                throw new CrmBaseException(ErrorUids.Default.MissingSettings, "Missing user type 'Default' from users configuration!");
            }

            // Make sure that 'Special' users is configured:
            if (!_reservedUserCredentials.ContainsKey("Special"))
            {
                throw new CrmBaseException(ErrorUids.Default.MissingSettings, "Missing user type 'Special' from users configuration!");
            }
        }

        private IEnumerable<KeyValuePair<string, ICredentials>> LoadReservedUsers(XmlNode nodeSettings)
        {
            // An inline Users element takes precedence. Otherwise the UsersFile name, "users.xml"
            // if unset, is resolved against SettingsPath.
            XmlElement nodeUsers = nodeSettings.SelectSingleNode("Users") as XmlElement;
            if (nodeUsers == null)
            {
                string usersFileName = nodeSettings.GetElementText("UsersFile", "users.xml");
                usersFileName = MakePath(SettingsPath, usersFileName);

                // A null XmlResolver stops the parser from resolving external DTDs and entities
                // while the file loads.
                var doc = new XmlDocument { XmlResolver = null };

                try
                {
                    doc.Load(usersFileName);

                    // The document is decrypted before its users are read. Any load or decryption
                    // error except a corrupting-state one becomes an InvalidUsersXml error that
                    // names the file.
                    new DecryptXmlCommand { Document = doc }.Execute();
                    nodeUsers = doc.DocumentElement;
                }
                catch (Exception error)
                {
                    if (error.IsCorruptingState())
                    {
                        throw;
                    }

                    throw new BusinessLogicException(
                        ErrorUids.Default.InvalidUsersXml,
                        string.Format(CultureInfo.InvariantCulture, "Failed to load users file '{0}'.", usersFileName),
                        error);
                }
            }

            var result = new Dictionary<string, ICredentials>();
            if (nodeUsers != null)
            {
                XmlNodeList nodes = nodeUsers.SelectNodes("User");
                if (nodes != null)
                {
                    // User elements without a type attribute are skipped, and missing Name or
                    // Password elements become empty strings. A repeated type makes Dictionary.Add
                    // throw, which aborts LoadSettings.
                    foreach (XmlElement node in nodes)
                    {
                        XmlAttribute attrType = node.Attributes["type"];
                        if (attrType != null)
                        {
                            string type = attrType.Value;
                            result.Add(
                                type,
                                new Credentials
                                    {
                                        UserName = node.GetElementText("Name", string.Empty),
                                        Password = node.GetElementText("Password", string.Empty),
                                        Language = LanguageUid.Invalid
                                    });
                        }
                    }
                }
            }

            return result;
        }

        private void Login()
        {
            Log.Current.Info(LogFacilities.Default, "CrmBaseApplication is attempting a global login to 'update.Crm.Core'.");

            // LoadSettings guarantees this key, so the indexer does not throw here.
            ICredentials credentials = _reservedUserCredentials["Default"];

            // The timeout is applied before login so that the session is opened with it.
            if (_settings.SessionTimeout.HasValue)
            {
                _coreApplication.SessionTimeout = _settings.SessionTimeout.Value;
            }

            var coreLoginRequest = new LoginRequest
                {
                    Username = credentials.UserName,
                    Password = credentials.Password,
                    ApplicationType = ApplicationType,
                    Language = _defaultLanguage.Code,
                    LanguageNo = _defaultLanguage.No,
                    Path = _coreSystemPath
                };

            // isOpen stays false on any exception, including ones that are not CoreException. The
            // finally block then logs out and clears the core reference.
            bool isOpen = false;
            // Marks a constrained execution region, so the finally block is prepared before the
            // try block runs.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                _coreApplication.Login(coreLoginRequest);
                isOpen = true;
            }
            catch (CoreException error)
            {
                // Error code -1 is reported as another core instance already running in this
                // process, using the process id and the core assembly name.
                if (error.ErrorCode == -1)
                {
                    throw new CrmBaseException(
                        Core.Contracts.ErrorUids.FromCoreErrorCode(error.ErrorCode),
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "CrmBaseApplication failed to initialize because an instance of {1} is already running in this worker process (PID {0}).\n" +
                                "Only one instance of {1} is allowed per worker process. Please check your settings !",
                            Process.GetCurrentProcess().Id,
                            _coreApplication.GetType().Assembly.GetName().Name),
                        error);
                }
                else
                {
                    // Other core codes are mapped to an error id and wrapped with a message that
                    // names the user and the code.
                    ErrorUid errorUid = Core.Contracts.ErrorUids.FromCoreErrorCode(error.ErrorCode);
                    var transformedMessage =
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "Application-level login for user '{0}' failed with error {1}.",
                            credentials.UserName,
                            error.ErrorCode);

                    ExceptionTools.ThrowIfTransformed(error, transformedMessage);
                    throw new CrmBaseException(errorUid, transformedMessage, error);
                }
            }
            finally
            {
                if (!isOpen)
                {
                    RuntimeHelpers.PrepareConstrainedRegions();
                    try
                    {
                        // ReSharper disable EmptyGeneralCatchClause
                        try
                        {
                            // Logout errors are swallowed, so the original login exception is the
                            // one that propagates.
                            _coreApplication.Logout();
                        }
                        catch (Exception)
                        {
                        }

                        // ReSharper restore EmptyGeneralCatchClause
                    }
                    finally
                    {
                        // Clearing the reference in the inner finally happens even if the logout
                        // itself throws.
                        _coreApplication = null;
                    }
                }
            }

            // Only a positive number overrides the core's own station number. The default -1
            // leaves it unchanged.
            if (_stationNumber > 0)
            {
                _coreApplication.StationNumber = _stationNumber;
                Log.Current.Info(LogFacilities.Default, string.Format(CultureInfo.CurrentCulture, "Overriding station number to {0}.", _stationNumber));
            }
        }

        private void InitEnterpriseVersion()
        {
            // Reads the flag from the logged-in core, so this must run after Login.
            bool isEnterprise = _coreApplication.IsEnterpriseVersion;

            PropertyInfo applicationProperty = typeof(Application).GetProperty(
                "IsEnterpriseVersion");
            // The null target sets the static property on Application.
            applicationProperty.SetValue(null, isEnterprise);
        }

        private string BuildSettingsPath()
        {
            // Uses the directory of the loaded settings file, or the default settings directory
            // when no file name is known.
            XmlNode nodeSettings = Services.Get<IXmlSettingsProvider>().GetSection();
            if (nodeSettings != null)
            {
                string fileName = nodeSettings.GetFileNameOrDefault();
                if (fileName != null)
                {
                    return Path.GetDirectoryName(fileName);
                }
            }

            return XmlFileSettingsManager.DefaultSettingsBaseDirectory;
        }

        private static string FindSystemFolder(string baseDirectory)
        {
            var directory = baseDirectory;
            // Walks up from the base directory until a "system" child exists. For example,
            // "C:\app\bin\" checks "C:\app\bin\system", then "C:\app\system", then "C:\system".
            // GetDirectoryName returns null past the root, which ends the loop.
            while ((directory != null) && !Directory.Exists(Path.Combine(directory, SystemFolderName)))
            {
                directory = Path.GetDirectoryName(directory);
            }

            // A null directory means no ancestor holds the folder, and that is reported as an
            // installation error.
            if (string.IsNullOrEmpty(directory))
            {
                throw new CrmBaseException(
                    ErrorUids.Default.Installation,
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "The required directory '{0}' could not be found at '{1}' or one of its parent directories.",
                        SystemFolderName,
                        baseDirectory));
            }

            return Path.Combine(directory, SystemFolderName);
        }

        private static string MakePath(string baseDirectory, string fileName)
        {
            // Environment variables are expanded first. For example, "%ProgramData%\crm" becomes
            // rooted and is returned as is, while "config" becomes baseDirectory\config.
            fileName = Environment.ExpandEnvironmentVariables(fileName);
            return Path.IsPathRooted(fileName) ? fileName : Path.Combine(baseDirectory, fileName);
        }

        /// <summary>
        /// Adapts core log calls to the application log by mapping severities to levels and
        /// facility names to LogFacility objects.
        /// </summary>
        private class DefaultCoreLoggingProvider : ILoggingProvider
        {
            /// <summary>
            /// Caches one facility per core facility name, so each name is created only once.
            /// </summary>
            private readonly IDictionary<string, LogFacility> _facilities;

            public DefaultCoreLoggingProvider()
            {
                _facilities = new Dictionary<string, LogFacility>();
            }

            public void Write(string facility, LogMessageSeverity severity, string message)
            {
                LogLevel level;
                // Severities not listed below are logged at Notice level.
                switch (severity)
                {
                    case LogMessageSeverity.DebugNotification:
                        level = LogLevel.Debug;
                        break;
                    case LogMessageSeverity.Warning:
                        level = LogLevel.Warning;
                        break;
                    case LogMessageSeverity.Information:
                        level = LogLevel.Info;
                        break;
                    case LogMessageSeverity.Error:
                        level = LogLevel.Error;
                        break;
                    case LogMessageSeverity.Critical:
                        level = LogLevel.Critical;
                        break;
                    case LogMessageSeverity.Fatal:
                        level = LogLevel.Fatal;
                        break;
                    case LogMessageSeverity.Trace:
                        level = LogLevel.Trace;
                        break;
                    default:
                        level = LogLevel.Notice;
                        break;
                }

                LogFacility logFacility;
                // An empty facility name maps to the Core facility. Any other name gets a facility
                // made of LogFacilities.Core, a dot and the name, which is cached for later calls.
                if (string.IsNullOrEmpty(facility))
                {
                    logFacility = LogFacilities.Core;
                }
                else if (!_facilities.TryGetValue(facility, out logFacility))
                {
                    logFacility =
                        new LogFacility(
                            string.Format(
                                CultureInfo.CurrentCulture,
                                "{0}.{1}",
                                LogFacilities.Core,
                                facility));
                    _facilities.Add(facility, logFacility);
                }

                Log.Current.Write(logFacility, level, message);
            }
        }
    }
}
