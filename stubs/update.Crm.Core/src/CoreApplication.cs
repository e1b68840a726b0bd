// Stands in for the product's native CRM core engine: its process-wide application object, which the CRM base
// application creates by the type name "update.Crm.Core.CoreApplication, update.Crm.Core" in the settings section
// update.crm.core. Login opens the data file: the core setting core/data/file (a <Settings><core><data><file>
// element of that section), else "crm-data.xml", relative to the login's system path or the current directory.
// There is no licence: the edition is never Enterprise and never Demo.
namespace update.Crm.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Xml;
    using update.Crm.Core.Contracts;

    public sealed class CoreApplication : IApplication
    {
        private readonly CoreDiagnostics _diagnostics = new CoreDiagnostics();
        private readonly DatabaseInfo _database = new DatabaseInfo();
        private DataStore _store;
        private int _stationNumber;
        private int _lastSessionId;

        public ISettingsProvider SettingsProvider { get; set; }
        public ILoggingProvider LoggingProvider { get; set; }
        public IDiagnostics Diagnostics { get { return _diagnostics; } }
        public DatabaseInfo Database { get { return _database; } }
        public TimeSpan SessionTimeout { get; set; }
        public bool IsStatementLogEnabled { get; set; }
        public bool IsEnterpriseVersion { get { return false; } }
        public bool IsDemoVersion { get { return false; } }

        public int StationNumber
        {
            get { return _stationNumber > 0 ? _stationNumber : _store == null ? 0 : _store.StationNumber; }
            set { _stationNumber = value; }
        }

        /// <summary>The sessions and the system lock, shared by all sessions.</summary>
        internal readonly List<CoreSession> Sessions = new List<CoreSession>();
        internal NewSystemLock SystemLock;
        internal long SystemLockId, DataModelLock;

        internal DataStore Store
        {
            get
            {
                if (_store == null)
                {
                    throw new CoreException(ErrorCode.UserNotLoggedIn, "The CRM core application is not logged in.");
                }

                return _store;
            }
        }

        public void Login(LoginRequest request)
        {
            string directory = request.Path ?? Environment.CurrentDirectory;
            string fileName = SettingsProvider == null ? null : SettingsProvider.GetString("core", "data", "file", null);
            var store = DataStore.Load(Path.Combine(directory, string.IsNullOrEmpty(fileName) ? "crm-data.xml" : fileName));
            if (!store.Users.Exists(u => string.Equals(u.Name, request.Username, StringComparison.OrdinalIgnoreCase) && u.HasPassword(request.Password)))
            {
                throw new CoreException(Errors.InvalidLogin, string.Format(CultureInfo.InvariantCulture, "Invalid user name or password for '{0}'.", request.Username));
            }

            _store = store;
            _database.DatabaseName = store.FileName;
            Log(LogMessageSeverity.Information, "Opened the data file '{0}' for '{1}'.", store.FileName, request.Username);
        }

        public void Logout()
        {
            _store = null;
        }

        public ISession CreateSession()
        {
            lock (Sessions)
            {
                var session = new CoreSession(this, ++_lastSessionId);
                Sessions.Add(session);
                return session;
            }
        }

        public string GetVersionString(VersionStringType versionStringType)
        {
            return "update.Crm.Core stand-in " + typeof(CoreApplication).Assembly.GetName().Version;
        }

        public LocaleSettings GetLocaleSettings()
        {
            return Store.Locale;
        }

        public PasswordPolicy GetPasswordPolicy(string userName)
        {
            return new PasswordPolicy { MinimumPasswordLength = Store.MinimumPasswordLength };
        }

        public string DecryptString(string encrypted)
        {
            throw new NotSupportedException("The CRM core stand-in has no key to decrypt the engine's encrypted strings.");
        }

        public string LoadString(int index)
        {
            string text;
            return Store.Texts.TryGetValue(index, out text) ? text : string.Empty;
        }

        internal void Log(LogMessageSeverity severity, string format, params object[] args)
        {
            if (LoggingProvider != null)
            {
                LoggingProvider.Write("update.Crm.Core", severity, string.Format(CultureInfo.InvariantCulture, format, args));
            }
        }

        private sealed class CoreDiagnostics : IDiagnostics
        {
            public bool EnableProfiling { get; set; }

            public void WriteProfilingSnapshot(string fileName)
            {
                using (var writer = new StreamWriter(fileName))
                {
                    WriteProfilingSnapshot(writer);
                }
            }

            public void WriteProfilingSnapshot(TextWriter writer)
            {
                writer.WriteLine("The CRM core stand-in keeps no profile.");
            }

            public void WriteProfilingSnapshot(XmlWriter writer)
            {
                writer.WriteElementString("Profile", string.Empty);
            }
        }
    }
}
