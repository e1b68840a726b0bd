using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Exceptions;
using update.Configuration.Extensions;
using update.Lib.Contracts;
using update.Lib.Xml;



namespace update.Configuration
{
    /// <summary>
    /// XMLConfiguration Settings for software update
    /// </summary>
    public class Settings
    {
        #region Private Fields

        /// <summary>
        /// The constructor only sets this field, so it is fixed after construction.
        /// </summary>
        private readonly string _checkConfigurationName;
        private readonly LanguageUid _defaultLanguage = new LanguageUid(LanguageCode.English);
        private readonly bool _isOdp;
        private bool _configurationFromDatabase = true;
        private bool _configurationFromXmlStorage = true;
        private string _oleDbConnectionString;
        private string _odpConnectionString = string.Empty;
        private string _postgreSqlConnectionString = string.Empty;
        private Version _version;
        private int _verticalId = 1;
        private bool _writeToFile;
        private bool _loadQueriesOnDemand = true;
        private string _xmlFilePath;
        private CachePolicy _defaultCachePolicy = CachePolicy.Persistent;
        private int _defaultCommandTimeout;
        /// <summary>
        /// Default instance with vertical id 0; it stays in use until Current is assigned.
        /// </summary>
        private static Settings _currentSettings = new Settings(0);

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="Settings"/> class.
        /// </summary>
        /// <param name="verticalId">The vertical id.</param>
        public Settings(int verticalId)
        {
            VerticalId = verticalId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Settings"/> class.
        /// </summary>
        /// <param name="node">The node.</param>
        public Settings(XmlNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            _xmlFilePath = node.GetElementText("XMLFilePath", string.Empty);
            // Variables are expanded before the separator check, so the trailing separator is
            // judged on the final path.
            _xmlFilePath = Environment.ExpandEnvironmentVariables(_xmlFilePath);
            // Ensures a trailing separator, e.g. "C:\data" becomes "C:\data\", so callers can
            // append file names directly.
            if (!string.IsNullOrEmpty(_xmlFilePath) && !_xmlFilePath.EndsWith(Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture), StringComparison.CurrentCulture))
            {
                _xmlFilePath += Path.DirectorySeparatorChar.ToString();
            }
            _oleDbConnectionString = node.GetElementText("OleDbDsn", string.Empty);
            _odpConnectionString = node.GetElementText("ODP", string.Empty);
            // PostgreSQL (an Npgsql connection string) takes the place of OleDbDsn.
            _postgreSqlConnectionString = node.GetElementText("PostgreSql", string.Empty);

            // Exactly one database source may be given; both at once throws.
            if (!string.IsNullOrEmpty(_oleDbConnectionString) && !string.IsNullOrEmpty(_odpConnectionString))
            {
                throw new ConfigurationDatabaseException("OleDbDsn and ODP must not be configured at the same time, please remove or comment out one of them from your settings.");
            }

            var configurationFromDatabase = node.GetElementText("ConfigurationFromDB", string.Empty);
            // An explicit ConfigurationFromDB must be "true" or "false", otherwise bool.Parse
            // throws; when absent it is true only if a connection string exists. The
            // XmlStoragePath branch below overrides this value either way.
            _configurationFromDatabase = !string.IsNullOrEmpty(configurationFromDatabase) ? bool.Parse(configurationFromDatabase) : !string.IsNullOrEmpty(_oleDbConnectionString) || !string.IsNullOrEmpty(_odpConnectionString) || IsPostgreSql;

            if (!string.IsNullOrEmpty(_oleDbConnectionString))
            {
                _isOdp = false;
                // An explicit ProviderType attribute takes precedence over the provider inferred
                // from the connection string.
                var providerName = node.SelectSingleNode("OleDbDsn").GetAttributeValue("ProviderType", string.Empty);

                if (string.IsNullOrEmpty(providerName))
                {
                    // Without ProviderType, the first "Provider=" segment decides: any provider
                    // name containing "ORA" counts as Oracle.
                    foreach (var dsnPart in _oleDbConnectionString.Split(';'))
                    {
                        if (dsnPart.IndexOf("Provider=", StringComparison.Ordinal) >= 0)
                        {
                            IsOracle = dsnPart.ToUpper(CultureInfo.CurrentCulture).IndexOf("ORA", StringComparison.Ordinal) >= 0;
                            break;
                        }
                    }
                }
                else if (string.Compare(providerName, "ORACLE", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    IsOracle = true;
                }
            }
            else if (!string.IsNullOrEmpty(_odpConnectionString))
            {
                _isOdp = true;
                IsOracle = true;
            }
            else if (IsPostgreSql)
            {
                _isOdp = false;
            }
            else if (_configurationFromDatabase)
            {
                // Reached only when no connection string is set and database configuration is on.
                throw new ConfigurationDatabaseException("Neither OleDbDsn, ODP nor PostgreSql are configured, please add one in the settings file to connect to the Web Designer database!");
            }

            // A non-numeric value throws; a missing element gives 0.
            _defaultCommandTimeout = int.Parse(node.GetElementText("DefaultCommandTimeout", "0"));
            _writeToFile = bool.Parse(node.GetElementText("WriteToFile", _writeToFile.ToString()));

            var applicationName = node.GetElementText("ApplicationName", string.Empty);
            if (!string.IsNullOrEmpty(applicationName))
            {
                // Unknown names that map to None fall back to Generic, so ApplicationType is never
                // None after this constructor.
                ApplicationType = applicationName.FromApplicationName();
                if (ApplicationType == ApplicationType.None)
                {
                    ApplicationType = ApplicationType.Generic;
                }
            }
            else
            {
                ApplicationType = ApplicationType.Generic;
            }

            var xmlStoragePath = node.GetElementText("XmlStoragePath", string.Empty);
            if (!string.IsNullOrEmpty(xmlStoragePath))
            {
                // XML storage excludes both connection strings and turns database configuration
                // off.
                _configurationFromXmlStorage = true;
                _configurationFromDatabase = false;
                XmlStoragePath = Environment.ExpandEnvironmentVariables(xmlStoragePath);

                if (!string.IsNullOrEmpty(_oleDbConnectionString) || !string.IsNullOrEmpty(_odpConnectionString) || IsPostgreSql)
                {
                    throw new ConfigurationDatabaseException("OleDbDsn, ODP and PostgreSql must be empty when using XmlStoragePath, please remove or comment out the unused settings.");
                }
            }
            else
            {
                // Without XmlStoragePath, database configuration is always on here, whatever
                // ConfigurationFromDB said.
                _configurationFromDatabase = true;
                _configurationFromXmlStorage = false;
            }

            VerticalId = VerticalIds.ToVerticalId(node.GetElementText("Vertical|VerticalId"));

            // Defaults to "UPDATE_DEFAULT" when absent, so the version check is on unless
            // VersionCheckOff is "true".
            _checkConfigurationName = node.GetElementText("CheckConfigurationVersion", "UPDATE_DEFAULT");
            if (!string.IsNullOrEmpty(_checkConfigurationName) &&
                !bool.Parse(node.GetElementText("VersionCheckOff", false.ToString())))
            {
                EnableVersionCheck = true;
            }
            else
            {
                EnableVersionCheck = false;
            }

            // A language from this node wins; otherwise the parent node is tried; if neither is
            // valid, English stays the default.
            var language = new LanguageUid(node.GetElementAs("DefaultLanguage", LanguageCode.Undefined), node.GetElementAs("DefaultLanguageNo", 0));
            var parent = node.ParentNode;
            if (!language.IsValid && parent != null)
            {
                language = new LanguageUid(parent.GetElementAs("DefaultLanguage", LanguageCode.Undefined), parent.GetElementAs("DefaultLanguageNo", 0));
            }

            if (language.IsValid)
            {
                _defaultLanguage = language;
            }

            // XmlConvert gives "true" or "false", which bool.Parse accepts.
            _loadQueriesOnDemand = bool.Parse(node.GetElementText("QueryCacheLoadOnDemand", XmlConvert.ToString(_loadQueriesOnDemand)));
            // Current property values serve as defaults, so missing elements keep false.
            EnableOracleNullWorkaround = node.GetElementAs("EnableOracleNullWorkaround", EnableOracleNullWorkaround);
            EnableOracleEmptyStringWorkaround = node.GetElementAs("EnableOracleEmptyStringWorkaround", EnableOracleEmptyStringWorkaround);

            // Always created, so StatementProtocolSettings is never null after XML construction,
            // even without a StatementProtocol element.
            StatementProtocolSettings = new Data.StatementProtocolSettings();
            var node1 = node.SelectSingleNode("StatementProtocol");
            if(node1 != null)
            {
                StatementProtocolSettings.Load(node1);
            }
    }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the current settings.
        /// </summary>
        /// <value>The current settings.</value>
        public static Settings Current
        {
            get { return _currentSettings; }
            set { _currentSettings = value; }
        }

        /// <summary>
        /// Gets the type of the vertical application.
        /// </summary>
        /// <value>The type of the vertical application.</value>
        public ApplicationType ApplicationType { get; set; }

        /// <summary>
        /// Gets the version of the framework library.
        /// </summary>
        /// <value>The version.</value>
        public Version Version
        {
            // Read lazily from this assembly's version once, then reused.
            get { return _version ?? (_version = Assembly.GetExecutingAssembly().GetName().Version); }
        }

        /// <summary>
        /// Gets the database version.
        /// </summary>
        /// <value>The database version.</value>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public Version DatabaseVersion { get; internal set; }

        /// <summary>
        /// Configuration version
        /// </summary>
        public Version ConfigurationVersion { get; internal set; }

        internal string CheckConfigurationName
        {
            get { return _checkConfigurationName; }
        }

        public bool EnableVersionCheck { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use database configuration.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if using database configuration; otherwise, <c>false</c>.
        /// </value>
        public bool ConfigurationFromDatabase
        {
            get { return _configurationFromDatabase; }
            set { _configurationFromDatabase = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [configuration from XML storage].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [configuration from XML storage]; otherwise, <c>false</c>.
        /// </value>
        public bool ConfigurationFromXmlStorage
        {
            get { return _configurationFromXmlStorage; }
            set { _configurationFromXmlStorage = value; }
        }

        /// <summary>
        /// Gets or sets the XML storage path with trailing separator.
        /// </summary>
        /// <value>The XML storage path.</value>
        public string XmlStoragePath { get; set; }

        /// <summary>
        /// Gets the XML file path.
        /// With trailing separator!
        /// </summary>
        /// <value>The XML file path.</value>
        public string XmlFilePath
        {
            get { return _xmlFilePath; }
            set { _xmlFilePath = value; }
        }

        /// <summary>
        /// OLE DB
        /// </summary>
        /// <value>The OLE DB connection string.</value>
        public string OleDbConnectionString
        {
            get { return _oleDbConnectionString; }
            set
            {
                _oleDbConnectionString = value;
                // Setting a non-empty connection string turns XML storage off; clearing it turns
                // it back on. ConfigurationFromDatabase is not changed.
                _configurationFromXmlStorage = string.IsNullOrEmpty(_oleDbConnectionString);
            }
        }

        /// <summary>
        /// Oracle data provider
        /// </summary>
        public string OdpConnectionString
        {
            get { return _odpConnectionString; }
            set
            {
                _odpConnectionString = value;
                _configurationFromXmlStorage = string.IsNullOrEmpty(_odpConnectionString);
            }
        }

        /// <summary>
        /// PostgreSQL (Npgsql connection string, setting PostgreSql).
        /// </summary>
        public string PostgreSqlConnectionString
        {
            get { return _postgreSqlConnectionString; }
        }

        /// <summary>
        /// Indicates whether the database is PostgreSQL.
        /// </summary>
        public bool IsPostgreSql
        {
            get { return !string.IsNullOrEmpty(_postgreSqlConnectionString); }
        }

        /// <summary>
        /// Indicates whether our database is an Oracle one, by using either OLEDB with provider type Oracle, 
        /// or ODP, offering a special optimized query implementation.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is oracle; otherwise, <c>false</c>.
        /// </value>
        public bool IsOracle { get; set; }

        /// <summary>
        /// Indicates whether database is using Oracle data provider.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is odp; otherwise, <c>false</c>.
        /// </value>
        public bool IsOdp
        {
            get { return _isOdp; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [write to file].
        /// </summary>
        /// <value><c>true</c> if [write to file]; otherwise, <c>false</c>.</value>
        public bool WriteToFile
        {
            get { return _writeToFile; }
            set { _writeToFile = value; }
        }

        /// <summary>
        /// Gets or sets the vertical configuration id.
        /// </summary>
        /// <value>The vertical id.</value>
        public int VerticalId
        {
            get { return _verticalId; }
            // Only the constructors set this value.
            private set { _verticalId = value; }
        }

        /// <summary>
        /// Returns the default language.
        /// </summary>
        public LanguageUid DefaultLanguage
        {
            get { return _defaultLanguage; }
        }

        /// <summary>
        /// Cache option for query definitions.
        /// Either queries are loaded on demand or all queries at once.
        /// </summary>
        public bool LoadQueriesOnDemand
        {
            get { return _loadQueriesOnDemand; }
            set { _loadQueriesOnDemand = value; }
        }

        internal StatementProtocolSettings StatementProtocolSettings { get; private set; }

        public bool EnableOracleNullWorkaround { get; private set; }

        public bool EnableOracleEmptyStringWorkaround { get; private set; }

        /// <summary>
        /// Gets or sets the default cache policy. Libraries who are close to the UI
        /// should check <see cref="update.Configuration.Cache"/> for up to date entities.
        /// </summary>
        /// <value>The default cache policy.</value>
        public CachePolicy DefaultCachePolicy
        {
            get { return _defaultCachePolicy; }
            set
            {
                // UseDefault refers to this value, so storing it would have nothing to resolve to.
                if (value == CachePolicy.UseDefault)
                {
                    throw new ArgumentException("Cannot set 'UseDefault' as default cache policy.");
                }
                _defaultCachePolicy = value;
            }
        }

        /// <summary>
        /// Gets or sets the default command timeout.
        /// </summary>
        /// <value>The default command timeout.</value>
        public int DefaultCommandTimeout
        {
           get { return _defaultCommandTimeout; }
            set { _defaultCommandTimeout = value; }
        }

        #endregion

        #region Methods

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Reserved for future use!")]
        internal void Load()
        {
        }
        #endregion
    }
}
