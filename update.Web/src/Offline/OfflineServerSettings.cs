/*
 * Builds the server-side offline settings in three steps: the base constructor reads the shared
 * elements from the root node, this class then sets its own defaults, and, if the root has a
 * "Server" child, those defaults are overridden from that child. Create looks up offline.xml
 * through the settings manager and falls back to defaults alone when no settings come back. An
 * exclude pattern from the file is compiled case-insensitively, and an invalid one is logged and
 * ignored. Every property has a private setter and is assigned only during construction.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;
using update.Lib.Logging;
using update.Lib.Xml;
using update.Lib.Settings;

namespace update.Web.Offline
{
    public class OfflineServerSettings : OfflineSettings, update.Web.Contracts.Offline.IOfflineServerSettings
    { 
        public OfflineServerSettings(XmlNode node) : base(node)
        {             
            // Defaults must run before Load, because Load passes the current values as fallbacks
            // to GetElementText and GetElementBoolean, so elements missing from Server keep these
            // values.
            Defaults();
            if (node!=null)
            {
                // Only a direct child named Server is read. Without it the defaults stand, and the
                // exclude pattern and patch directory stay null.
                XmlNode nodeServer =node.SelectSingleNode("Server");
                if (nodeServer!=null)
                {
                    Load(nodeServer);
                }
            }
        }
        public string CommunicationExportArguments { get; private set; }
        public string CommunicationImportArguments { get; private set; }
        public bool CompressConfigurationFiles { get; private set; }
        public Regex CommunicationFileDownloadExcludePattern { get; private set; }
        public string GlobalPatchDirectory { get; private set; }

        private void Defaults()
        {
            // Both values are format strings with placeholders {0} to {2}, and a configured
            // replacement takes the place of the whole string.
            CommunicationImportArguments = "-u: \"{0}\" -p: \"{1}\" -k \"ein,{2},l,q\"";
            CommunicationExportArguments = "-u: \"{0}\" -p: \"{1}\" -k \"aus,{2},l,q\"";
            CompressConfigurationFiles = true;
        }
        private void Load(XmlNode node)
        {
            CommunicationExportArguments = node.GetElementText("CommunicationExportArguments", CommunicationExportArguments);
            CommunicationImportArguments = node.GetElementText("CommunicationImportArguments", CommunicationImportArguments);
            string strCommunicationFileDownloadExcludePattern = node.GetElementText("CommunicationFileDownloadExcludePattern", null);
            // A missing or empty element leaves the pattern null.
            if (!string.IsNullOrEmpty(strCommunicationFileDownloadExcludePattern))
            {
                try
                {
                    // Singleline lets '.' match newlines too, and IgnoreCase makes a pattern such
                    // as '\.TMP$' match 'a.tmp'.
                    CommunicationFileDownloadExcludePattern = new Regex(strCommunicationFileDownloadExcludePattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                }
                catch (Exception e)
                {
                    // A malformed pattern is logged and skipped rather than failing construction,
                    // and the property stays null.
                    Log.Current.Error(LogFacilities.Offline, string.Format(CultureInfo.InvariantCulture, "Ignoring invalid regular expression '{0}' in 'CommunicationFileDownloadExcludePatternn'!", strCommunicationFileDownloadExcludePattern), e);
                }
            }
            if (CommunicationFileDownloadExcludePattern != null)
            {
                Log.Current.Info(LogFacilities.Offline, "The communication files downloaded by the client will be filtered using a regular expression pattern defined in 'Offline.xml'.");
            }
            CompressConfigurationFiles = node.GetElementBoolean("CompressConfigurationFiles", CompressConfigurationFiles);
            GlobalPatchDirectory = node.GetElementText("GlobalPatchDirectory", null);
            // Skipped when the element is absent, so GlobalPatchDirectory stays null.
            if (GlobalPatchDirectory != null)
                GlobalPatchDirectory = Environment.ExpandEnvironmentVariables(GlobalPatchDirectory);                
        }
        public static OfflineServerSettings Create()
        {
            // A null result from TryGetSettings falls through to an instance built from defaults
            // only.
            XmlSettings xmlSettings = XmlFileSettingsManager.TryGetSettings(OfflineSettingsFileName);
            if (xmlSettings != null)
            {
                return new OfflineServerSettings(xmlSettings.XmlRootNode);
            }
            return new OfflineServerSettings(null);
        }
    }
}
