using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Xml;
using System.Web.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Lib.Contracts.Cryptography;
using update.Lib.Cryptography;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Configuration.Designer
{
    /// <summary>
    /// Represents the settings of a CRM designer application.
    /// </summary>
    /// <seealso cref="DesignerApplicationSettingsExtensions"/>
    /// <threadsafety instance="false"/>
    public class DesignerApplicationSettings : IDesignerApplicationSettings
    {
	    private readonly Version _version;
        private readonly string _displayVersion;
        private readonly bool _isDebuggingEnabled;
        private readonly IDictionary<SettingName, SettingValue> _settings = new Dictionary<SettingName, SettingValue>();

        /// <summary>
        /// Configurations listed here can never be put on the list that skips the reason for
        /// change, whatever the XML says.
        /// </summary>
        private static readonly ISet<string> _configsWithForcedReasonForChange = new HashSet<string>
        {
            "UPDATE_DEFAULT",
            "UPDATE_DEFAULT Offline",
            "update.tablet",
            "UNITTEST_DEFAULT",
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerApplicationSettings"/> class.
        /// </summary>
        public DesignerApplicationSettings()
        {
            _version = Assembly.GetExecutingAssembly().GetName().Version;
            _displayVersion = "V" + _version;

            _settings.Set(SettingName.EnableVerticalBase, false);
            _settings.Set(SettingName.EnablePackages, true);
            _settings.Set(SettingName.StartPage, "~/designer/main.aspx");
            _settings.Set(SettingName.LoginPage, "~/designer/login.aspx");
            _settings.Set(SettingName.Title, "CRM.designer");
            _settings.Set(SettingName.DefaultApplicationName, "web");
            _settings.Set(SettingName.EnableInteractiveLogins, true);

            // Debugging follows the debug flag of the system.web compilation section; a missing
            // section counts as off.
            var compilationConfiguration = ConfigurationManager.GetSection("system.web/compilation") as CompilationSection;
            if ((compilationConfiguration != null) && compilationConfiguration.Debug)
            {
                _isDebuggingEnabled = true;
            }
            else
            {
                _isDebuggingEnabled = false;
            }
        }

        #region IDesignerApplicationSettings Members

        /// <summary>Reads <see cref="IDesignerApplicationSettings"/> from the given XML.</summary>
        /// <param name="nodeParent">
        /// The XML node of the settings.
        /// Can be a <c>null</c> reference.
        /// </param>
        public virtual void Load(XmlNode nodeParent)
        {
            if (nodeParent == null)
            {
                return;
            }

            // Only elements whose names match a SettingName member are read; other child elements
            // are ignored here. Elements not present keep the defaults set in the constructor.
            foreach (string name in Enum.GetNames(typeof(SettingName)))
            {
                XmlNode node = nodeParent.SelectSingleNode(name);
                if (node != null)
                {
                    string value = node.InnerText;
                    // Enum.Parse cannot fail here because the name comes from Enum.GetNames of the
                    // same enum.
                    var settingName = (SettingName)Enum.Parse(typeof(SettingName), name);
                    if (string.IsNullOrEmpty(value))
                    {
                        // An element that is present but empty is stored as the integer 1, so an
                        // empty tag switches a flag setting on; a non-empty element is stored as
                        // its text and, when that text is a number or boolean, also as an integer.
                        _settings.Set(settingName, 1);
                    }
                    else
                    {
                        _settings.Set(settingName, value);
                        int parsedInt;
                        bool parsedBool;
                        if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsedInt))
                        {
                            _settings[settingName].IntValue = parsedInt;
                        }
                        else if (bool.TryParse(value, out parsedBool))
                        {
                            _settings[settingName].IntValue = parsedBool ? 1 : 0;
                        }
                    }
                }
            }

            // Without an AuthenticationSettings element the default cryptography settings are
            // created, so AuthenticationTicketSettings is never left null after a load from XML.
            var authenticationSettings = new CryptographySettings();
            var node2 = nodeParent.SelectSingleNode("AuthenticationSettings");
            if (node2 != null)
            {
                authenticationSettings.Create(node2.CreateNavigator());
            }
            else
            {
                authenticationSettings.CreateDefault();
            }
            AuthenticationTicketSettings = authenticationSettings;

            // The parsed names are copied into a new set, so the lazy parser runs exactly once and
            // its warnings are logged once per load.
            var noReasonConfigs =
                new HashSet<string>(
                    ParseConfigNamesWithoutReasonForChange(nodeParent.SelectSingleNode("DisableReasonForChange")));
            // When DisableReasonForChange is absent the result is an empty set, not null.
            ConfigNamesWithoutReasonForChange = noReasonConfigs;
        }

        /// <summary>Reads <see cref="IDesignerApplicationSettings"/> from the database.</summary>
        public virtual void Load()
        {
            // Database values overwrite both the constructor defaults and any XML values loaded
            // before, one setting per row.
            using (IDatabaseConnection conn = update.Configuration.Data.Database.OpenConnection())
            {
                var settingDao = new SettingsDao
                {
                    Connection = conn
                };
                IEnumerable<Setting> settingEntities = settingDao.Find();

                foreach (Setting setting in settingEntities)
                {
                    SettingValue value = BuildSettingValue(setting);
                    if (value != null)
                    {
                        _settings[value.Name] = value;
                    }
                    else
                    {
                        LogExtensions.Info(Log.Current, LogFacilities.Default,
                                           string.Format(CultureInfo.InvariantCulture, "Ignoring unknown setting '{0}'.",
                                                         setting.Name));
                    }
                }
            }
        }

        private static SettingValue BuildSettingValue(Setting setting)
        {
            string settingName = setting.Name;
            string stringValue = setting.StringValue;
            int intValue = setting.IntValue;
            SettingName name;
            // The database stores NeedsLogin, the inverse of EnableAnonymousAccess, so 0 becomes 1
            // and any nonzero value becomes 0. For example NeedsLogin = 5 gives
            // EnableAnonymousAccess = 0.
            if (settingName == "NeedsLogin")
            {
                name = SettingName.EnableAnonymousAccess;
                if (intValue == 0)
                {
                    intValue = 1;
                }
                else
                {
                    intValue = 0;
                }
            }
            else if (!Enum.TryParse(settingName, out name))
            {
                return null;
            }
            return new SettingValue(name) {IntValue = intValue, StringValue = stringValue};
        }

        #endregion

        /// <summary>
        /// Only child elements named exactly ConfigName with non-empty text are taken; duplicates
        /// are removed by the caller's set. Names that may not skip the reason for change are
        /// logged and dropped.
        /// </summary>
        internal static IEnumerable<string> ParseConfigNamesWithoutReasonForChange(XmlNode node)
        {
            if (node == null)
            {
                yield break;
            }

            foreach (XmlNode configNode in node.ChildNodes)
            {
                if (configNode == null)
                {
                    continue;
                }
                var configName = configNode.InnerText;
                if (string.IsNullOrEmpty(configName) || string.CompareOrdinal(configNode.Name, "ConfigName") != 0)
                {
                    continue;
                }
                if (!CanDisableReasonForChange(configName))
                {
                    LogExtensions.Warning(Log.Current, LogFacilities.Default,
                        string.Format(CultureInfo.InvariantCulture,
                        "Ignoring setting to disable ReasonForChange for configuration '{0}'. Disabling the ReasonForChange for this configuration is not allowed.",
                        configName));
                }
                else
                    yield return configName;
            }
        }

        /// <summary>
        /// A configuration always needs a reason for change when it is in the fixed list or its
        /// name starts with "TE_". The comparison is culture-sensitive.
        /// </summary>
        private static bool CanDisableReasonForChange(string configName)
        {
            if (_configsWithForcedReasonForChange.Contains(configName))
            {
                return false;
            }
            if (configName != null && configName.StartsWith("TE_", StringComparison.CurrentCulture)) // All TE configs begin with "TE_"
            {
                return false;
            }

            return true;
        }

        #region IDesignerApplicationSettings Members

        /// <summary>
        /// Gets version-Info of CRM designer
        /// </summary>
        /// <value>The version.</value>
        public Version Version
        {
            get { return _version; }
        }

        /// <summary>Gets display-Version-Info of CRM designer</summary>
        public string DisplayVersion
        {
            get { return _displayVersion; }
        }

        /// <summary>Gets a value indicating whether debugging is enabled.</summary>
        /// <value>
        /// <c>true</c> if debugging is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsDebuggingEnabled
        {
            get { return _isDebuggingEnabled; }
        }

        /// <summary>
        /// Gets the value of the specified setting.
        /// </summary>
        /// <param name="settingName">The setting.</param>
        /// <param name="value">The retrieved value.</param>
        /// <returns>
        /// Returns <c>true</c> if the setting is set; otherwise, <c>false</c>.
        /// </returns>
        public bool TryGetValue(SettingName settingName, out SettingValue value)
        {
            return _settings.TryGetValue(settingName, out value);
        }

        /// <summary>
        /// Gets all CRM designer setting values that are available in the current context
        /// </summary>
        public IEnumerable<SettingValue> Values
        {
            get { return _settings.Values; }
        }

        /// <summary>Gets the cryptography settings of the authentication ticket.</summary>
        public ICryptographySettings AuthenticationTicketSettings { get; private set; }

        /// <summary>
        /// Gets the set of configuration names for which setting the ReasonForChange is disabled.
        /// </summary>
        /// <value>
        /// Gets a list of ConfigNames
        /// </value>
        /// <threadsafety static="true" instance="false" />
        public ISet<string> ConfigNamesWithoutReasonForChange { get; private set; }
        #endregion // IDesignerApplicationSettings Members
    }
} // namespace update.Configuration.Designer
