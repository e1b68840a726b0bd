namespace update.Crm.Core.Contracts
{
    using System;
    using update.Lib.Contracts;

    /// <summary>
    /// The process-wide CRM core engine. The CRM base application loads the implementation by the type
    /// name given in the settings section "update.crm.core" and logs in once for the whole process.
    /// </summary>
    public interface IApplication
    {
        ISettingsProvider SettingsProvider { get; set; }

        ILoggingProvider LoggingProvider { get; set; }

        IDiagnostics Diagnostics { get; }

        DatabaseInfo Database { get; }

        int StationNumber { get; set; }

        TimeSpan SessionTimeout { get; set; }

        bool IsStatementLogEnabled { get; set; }

        bool IsEnterpriseVersion { get; }

        bool IsDemoVersion { get; }

        void Login(LoginRequest request);

        void Logout();

        ISession CreateSession();

        string GetVersionString(VersionStringType type);

        LocaleSettings GetLocaleSettings();

        PasswordPolicy GetPasswordPolicy(string userName);

        string DecryptString(string encrypted);

        string LoadString(int index);
    }

    /// <summary>Reads the engine's settings (application, section, key).</summary>
    public interface ISettingsProvider
    {
        int GetInt(string applicationName, string section, string key, int defaultValue);

        /// <summary>With a null key, the names of the section's keys, each ended by '\0', and a final '\0'.</summary>
        string GetString(string applicationName, string section, string key, string defaultValue);

        void SetString(string applicationName, string section, string key, string value);

        bool Exists(string applicationName);
    }

    /// <summary>Receives the engine's log output.</summary>
    public interface ILoggingProvider
    {
        void Write(string facility, LogMessageSeverity severity, string message);
    }

    /// <summary>Profiling of the engine.</summary>
    public interface IDiagnostics
    {
        bool EnableProfiling { get; set; }

        void WriteProfilingSnapshot(string fileName);

        void WriteProfilingSnapshot(System.IO.TextWriter writer);

        void WriteProfilingSnapshot(System.Xml.XmlWriter writer);
    }

    /// <summary>The database the engine works on.</summary>
    public class DatabaseInfo
    {
        public DatabaseType DatabaseType { get; set; }

        public string DatabaseName { get; set; }
    }

    /// <summary>The application-wide login of the engine.</summary>
    public class LoginRequest
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public ApplicationType ApplicationType { get; set; }

        public LanguageCode Language { get; set; }

        public int LanguageNo { get; set; }

        /// <summary>The engine's system directory; null for the default.</summary>
        public string Path { get; set; }
    }

    /// <summary>The login of a user session.</summary>
    public class UserLoginRequest
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public LanguageCode Language { get; set; }

        public int LanguageNo { get; set; }

        public ApplicationType ApplicationType { get; set; }

        public string UserType { get; set; }

        public string UserAgent { get; set; }

        public bool IsSpecialUserLogin { get; set; }

        public bool AcquireExlusiveAccess { get; set; }

        public IntPtr LanguageResourceDllHandle { get; set; }
    }

    public class PasswordPolicy
    {
        public int MinimumPasswordLength { get; set; }

        public int MaximumPasswordCycleLength { get; set; }

        public int MinimumPasswordCycleLength { get; set; }

        public int PasswordHistoryLength { get; set; }
    }

    public class LocaleSettings
    {
        public char DecimalSeparator { get; set; }

        public char ThousandSeparator { get; set; }

        public char DateSeparator { get; set; }

        public char TimeSeparator { get; set; }

        public DateFormatType DateFormat { get; set; }

        public DateFormatFlagsType DateFormatFlags { get; set; }

        public TimeFormatFlagsType TimeFormatFlags { get; set; }

        public int LCID { get; set; }

        public string TimezoneStandardName { get; set; }

        public string DatabaseSort { get; set; }
    }

    /// <summary>Converts between the session's local time zone and UTC.</summary>
    public interface ICalendar
    {
        DateTime ConvertUtcToLocal(DateTime utcTime);

        DateTime ConvertLocalToUtc(DateTime localTime);
    }
}
