/*
 * Holds the web application's settings. Defaults come from field initialisers and the constructor,
 * which also reads two values from appSettings, and Load then overwrites them from an XML
 * configuration node. Paths read by Load are passed through PathTools.MakeAbsolute, while the
 * defaults stay relative until Load runs. The class also keeps a global warning banner:
 * SetGlobalWarning and ClearGlobalWarning switch it on and off, and FormatCurrentGlobalWarningText
 * renders it and switches it off once it has expired.
 */
#region Using Directives

using System;
using System.Configuration;
using System.Xml;
using update.Lib;
using update.Lib.Collections;
using update.Lib.IO;
using update.Lib.Xml;
using update.Web.Base;
using update.Web.Base.Contracts;
using update.Web.Contracts;

#endregion

namespace update.Web
{
    /// <summary>
    /// Most configured values are read-only, but a few auto-properties have public setters; HostUrl
    /// is one of them and Load never assigns it.
    /// </summary>
    sealed class WebApplicationSettings : IWebApplicationSettings
    {
        private readonly string _runtimeEnvironment;
        private readonly string _authenticationCertificateThumbprint;

        /// <summary>
        /// These constants hold the same values as the initial _uploadPath and _sessionTempPath, so
        /// other code can refer to the defaults without an instance.
        /// </summary>
        public const string DefaultUploadPath = @"..\web.data\upload\";
        public const string DefaultSessionTempPath = @"..\web.data\temp\sessions\";

        /// <summary>
        /// Auto-properties have no initialisers here, so their non-false defaults are set in the
        /// constructor. The indexer returns null for a missing appSettings key, so both values may
        /// be null.
        /// </summary>
        public WebApplicationSettings()
        {
            ShowLoginOptions = true;
            UnguardedNavigation = NavigationCheck.None;
            _runtimeEnvironment = ConfigurationManager.AppSettings["RuntimeEnvironment"];
            _authenticationCertificateThumbprint = ConfigurationManager.AppSettings["AuthenticationCertificateThumbprint"];
        }

        #region State

        private string _name = "Belnevo CRM web";
        private string _logo = "mylogo.png";

        /// <summary>
        /// Ten seconds unless Load finds DocumentCacheDurationInSeconds.
        /// </summary>
        private TimeSpan _documentCacheDuration = TimeSpan.FromSeconds(10);

        private string _uploadPath = @"..\web.data\upload\";
        private string _mailMergeUploadPath = @"..\web.data\upload\mailmerge\";
        private string _mailMergeDownloadPath = @"..\web.data\download\mailmerge\";
        private string _sessionTempPath = @"..\web.data\temp\sessions\";

        public string UploadPath
        {
            get
            {
                return _uploadPath;
            }
        }

        public string SessionTempPath
        {
            get
            {
                return _sessionTempPath;
            }
        }

        public string MailMergeUploadPath
        {
            get
            {
                return _mailMergeUploadPath;
            }
        }

        public string MailMergeDownloadPath
        {
            get
            {
                return _mailMergeDownloadPath;
            }
        }

        public bool CanChangePhoneProfile { get; set; }
        public bool CanChangeRoles { get; set; }
        public bool CanChangeLanguage { get; set; }

        public JavaScriptVersionControl JavaScriptVersioning { get; set; }

        /// <summary>
        /// Assigned only by Load when JavaScriptVersioning is ByApplicationStartup, as a 14-digit
        /// UTC timestamp in yyyyMMddHHmmss form; otherwise it stays null.
        /// </summary>
        public string ApplicationStartTime { get; set; }

        public bool ShowLoginOptions { get; set; }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string Logo
        {
            get
            {
                return _logo;
            }
        }

        public TimeSpan DocumentCacheDuration
        {
            get
            {
                return _documentCacheDuration;
            }
        }

        private string _helpMapFileName = @"help\helpMap.xml";

        public string HelpMapFileName
        {
            get { return _helpMapFileName; }
        }

        public string HostUrl { get; set; }

        private bool _isDebuggingEnabled;

        public bool IsDebuggingEnabled
        {
            get { return _isDebuggingEnabled; }
        }

        private string _designerUrl;

        public string DesignerUrl
        {
            get { return _designerUrl; }
        }

        private bool _logTextUsage;

        public bool LogTextUsage
        {
            get { return _logTextUsage; }
        }

        public string RuntimeEnvironment
        {
            get { return _runtimeEnvironment; }
        }

        public string AuthenticationCertificateThumbprint
        {
            get { return _authenticationCertificateThumbprint; }
        }

        #region Global Warning

        public bool IsGlobalWarningEnabled { get; private set; }
        public string GlobalWarningText { get; private set; }
        public DateTimeOffset GlobalWarningExpiration { get; private set; }

        /// <summary>
        /// GlobalWarningText is used as a composite format string: {0} is the expiration, {1} the
        /// remaining TimeSpan and {2} the remaining whole minutes.
        /// </summary>
        public void SetGlobalWarning(string warningMessage, DateTimeOffset warningExpiration)
        {
            IsGlobalWarningEnabled = true;
            GlobalWarningText = warningMessage;
            GlobalWarningExpiration = warningExpiration;
        }

        /// <summary>
        /// GlobalWarningExpiration is left unchanged; only the flag and the text are reset.
        /// </summary>
        public void ClearGlobalWarning()
        {
            IsGlobalWarningEnabled = false;
            GlobalWarningText = string.Empty;
        }

        /// <summary>
        /// Calling this at or after the expiration also disables the warning, yet the text is still
        /// returned, with a negative time left. Example: with the expiration 90 s away,
        /// warningTimeLeft is 00:01:30, and Convert.ToInt32(1.5) rounds to even, giving 2 for {2}.
        /// </summary>
        public string FormatCurrentGlobalWarningText()
        {
            var timeNow = DateTimeOffset.Now;

            var warningTimeLeft = GlobalWarningExpiration - timeNow;

            // The check uses the same timeNow as the subtraction, so the flag and the reported
            // time left always agree.
            if (timeNow >= GlobalWarningExpiration)
            {
                IsGlobalWarningEnabled = false;
            }

            return string.Format(System.Globalization.CultureInfo.CurrentCulture, GlobalWarningText,
                GlobalWarningExpiration, warningTimeLeft, Convert.ToInt32(warningTimeLeft.TotalMinutes));
        }

        #endregion  // Global Warning

        #endregion  // State

        #region Methods

        /// <summary>
        /// Stays null until Load finds a direct NavigationSecurity child.
        /// </summary>
        public RegexDictionary NavigationBlackWhiteList { get; private set; }

        public NavigationCheck UnguardedNavigation { get; private set; }

        public bool EnableCsrfProtection { get; private set; }

        public bool EnableIpBasedSessionProtection { get; private set; }

        public bool EnableUserAgentBasedSessionProtection { get; private set; }

        /// <summary>
        /// With a null node, UnguardedNavigation keeps its constructor value None and the list
        /// stays null. An empty or missing attribute keeps the current value.
        /// </summary>
        private void LoadNavigationSecurity(XmlNode node)
        {
            if (node == null)
            {
                return;
            }

            var unguardedNavigationAttributeValue = node.GetAttributeValue("unguardedNavigation");

            if (!string.IsNullOrEmpty(unguardedNavigationAttributeValue))
            {
                UnguardedNavigation = Enum<NavigationCheck>.Parse(unguardedNavigationAttributeValue);
            }

            NavigationBlackWhiteList = new RegexDictionary();
            NavigationBlackWhiteList.Load(node);
        }

        /// <summary>
        /// Most lookups pass the current value as the fallback, so a missing element keeps the
        /// default, or the earlier loaded value if Load is called again.
        /// </summary>
        public void Load(XmlNode node)
        {
            _name = Environment.ExpandEnvironmentVariables(node.GetElementText("Name|PortalName", _name));
            _logo = Environment.ExpandEnvironmentVariables(node.GetElementText("Logo|PortalLogo", _logo));
            // bool.Parse accepts only "True" or "False", in any letter case; any other text throws
            // FormatException, and the rest of Load is then skipped.
            CanChangePhoneProfile = bool.Parse(node.GetElementText("CanChangePhoneProfile|ChangePhoneProfile", CanChangePhoneProfile.ToString()));
            CanChangeRoles = bool.Parse(node.GetElementText("CanChangeRoles|ChangeRoles|SelectRolesOnLogin", CanChangeRoles.ToString()));
            CanChangeLanguage = bool.Parse(node.GetElementText("CanChangeLanguage", CanChangeLanguage.ToString()));
            // The fallback is ByPatchVersion rather than the current value, so a later Load
            // without this element resets it.
            JavaScriptVersioning = Enum<JavaScriptVersionControl>.Parse(node.GetElementText("JavaScriptVersioning", JavaScriptVersionControl.ByPatchVersion.ToString()));
            if (JavaScriptVersioning == JavaScriptVersionControl.ByApplicationStartup)
            {
                ApplicationStartTime = DateTime.UtcNow.ToString("yyyyMMddHHmmss");
            }
            ShowLoginOptions = bool.Parse(node.GetElementText("ShowLoginOptions|ShowMoreOptions", ShowLoginOptions.ToString()));

            // The stored TimeSpan is passed in as seconds, so the fallback round-trips, for
            // example 10 s becomes 10.0 and back.
            _documentCacheDuration = TimeSpan.FromSeconds(node.GetElementAs("DocumentCacheDurationInSeconds",
                _documentCacheDuration.TotalSeconds));

            _uploadPath = PathTools.MakeAbsolute(node.GetElementText("UploadPath", _uploadPath));

            _mailMergeUploadPath = PathTools.MakeAbsolute(
                node.GetElementText("MailMergeUploadPath|SingleDocUploadPath", _mailMergeUploadPath));
            _mailMergeDownloadPath = PathTools.MakeAbsolute(
                node.GetElementText("MailMergeDownloadPath|SingleDocDownloadPath", _mailMergeDownloadPath));
            _sessionTempPath = PathTools.MakeAbsolute(
                node.GetElementText("SessionTempPath|SessionUploadPath", _sessionTempPath));
            _helpMapFileName = PathTools.MakeAbsolute(
                node.GetElementText("HelpMapFile",_helpMapFileName));

            // Taken from WebConfiguration, not from the node.
            _isDebuggingEnabled = WebConfiguration.IsDebuggingEnabled;

            // No fallback is passed here, unlike the neighbouring lookups.
            _designerUrl = node.GetElementText("DesignerUrl");
            _logTextUsage = node.GetElementBoolean("TextUsageLogger", _logTextUsage);
            // A leading // makes XPath search the whole document rather than this node's children,
            // so an EnableCsrfProtection element anywhere turns protection on; its content is
            // never read.
            EnableCsrfProtection = node.SelectSingleNode("//EnableCsrfProtection") != null;

            // When this element is absent, both session protection flags keep their current values
            // rather than being reset.
            var securityNode = node.SelectSingleNode("//SessionHijackingProtection");
            if (securityNode != null)
            {
                // A missing attribute becomes the empty string, and lower-casing followed by an
                // ordinal compare means only "true" in any case enables the check. For example,
                // "TRUE" gives true, while "yes" or "1" gives false.
                var validateIpAttribute = (securityNode.GetAttributeValue("validateClientIpAddress") ?? string.Empty).ToLowerInvariant();
                var validateUserAgentAttribute = (securityNode.GetAttributeValue("validateClientUserAgentString") ?? string.Empty).ToLowerInvariant();

                EnableIpBasedSessionProtection = (string.CompareOrdinal(validateIpAttribute, "true") == 0);
                EnableUserAgentBasedSessionProtection = (string.CompareOrdinal(validateUserAgentAttribute, "true") == 0);
            }

            // There is no leading //, so only a direct child of this node is used.
            LoadNavigationSecurity(node.SelectSingleNode("NavigationSecurity"));
        } 

        #endregion
    }
}
