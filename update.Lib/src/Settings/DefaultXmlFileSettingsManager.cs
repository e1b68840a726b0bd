/*
 * Finds and loads the XML settings document. Candidate paths come first from settingsFile child
 * elements of the configured section and then from the settingsFile app setting. Each candidate is
 * expanded and resolved against the application configuration file's directory. TryLoad either
 * loads an explicit location, resolved relative to BaseDirectory, or falls back to the first
 * candidate that exists. With no candidates at all, the configuration section itself becomes the
 * settings root. Loading parses the file, applies XInclude and decrypts the document in place
 * before wrapping it in XmlSettings.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Exceptions;
using update.Lib.Cryptography;
using update.Lib.Extensions;
using update.Lib.Xml;

namespace update.Lib.Settings
{
    public class DefaultXmlFileSettingsManager : IXmlFileSettingsManager
    {
        private string _baseDirectory;

        public DefaultXmlFileSettingsManager()
        {
            // Default configuration section name, read by BuildSettingsFilePaths and by the
            // fallback in LoadDefaultSettings.
            Section = "update.net";
        }

        public string Section { get; set; }

        public string BaseDirectory
        {
            get
            {
                var baseDirectory = _baseDirectory;
                if (baseDirectory != null) return baseDirectory;

                // The lazy iterator stops at the first existing file, so later candidates are
                // never resolved. A null result from GetDirectoryName is not cached, so the search
                // repeats on the next read.
                var filePath = BuildSettingsFilePaths().FirstOrDefault(File.Exists) ?? AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                baseDirectory = Path.GetDirectoryName(filePath);
                _baseDirectory = baseDirectory;
                return baseDirectory;
            }
        }

        public XmlSettings TryLoad(string location)
        {
            if (string.IsNullOrEmpty(location))
            {
                var settings = LoadDefaultSettings();

                if (settings != null && settings.XmlRootNode != null) return settings;

                return null;
            }

            var expandedLocation = Environment.ExpandEnvironmentVariables(location);
            var expandedPath = expandedLocation;
            // Relative paths are resolved against BaseDirectory, e.g. "conf\s.xml" with a base of
            // "C:\app" becomes "C:\app\conf\s.xml"; rooted paths pass through unchanged. A missing
            // file gives null from LoadSettings.
            if (!Path.IsPathRooted(expandedPath))
            {
                var baseDirectory = BaseDirectory;
                if (baseDirectory != null) expandedPath = Path.Combine(baseDirectory, expandedPath);
            }

            return LoadSettings(expandedPath);
        }

        protected virtual IEnumerable<string> BuildSettingsFilePaths()
        {
            // The pattern check skips the section when it is absent or when its handler returns
            // something other than an XmlNode.
            if (ConfigurationManager.GetSection(Section) is XmlNode settingsSection)
            {
                var settingsFileNodes = settingsSection.SelectNodes("settingsFile");
                if (settingsFileNodes != null)
                {
                    foreach (XmlNode settingsFileNode in settingsFileNodes)
                    {
                        var settingsFilePath = settingsFileNode.InnerText;
                        if (string.IsNullOrEmpty(settingsFilePath)) continue;

                        yield return ComplementSettingsFilePath(settingsFilePath);
                    }
                }
            }

            // The app setting is yielded after every section entry.
            var appSettingsFilePath = ConfigurationManager.AppSettings.Get("settingsFile");
            if (!string.IsNullOrEmpty(appSettingsFilePath))
                yield return ComplementSettingsFilePath(appSettingsFilePath);
        }

        [CanBeNull]
        protected virtual XmlSettings LoadDefaultSettings()
        {
            // Materialized because the candidates are used twice: once to find a file and once for
            // the error message.
            var settingsFilePaths = BuildSettingsFilePaths().ToList();

            var path = settingsFilePaths.FirstOrDefault(File.Exists);
            if (path != null) return LoadSettings(path);

            // Candidates exist but none is on disk, so this fails and lists every path it tried
            // instead of falling back.
            if (settingsFilePaths.Count > 0)
                throw new BusinessLogicException(ErrorUids.Settings.Unspecified,
                    string.Format(CultureInfo.InvariantCulture, "Missing file settings.xml!\r\n\r\nTried the following locations:\r\n{0}", settingsFilePaths.Join("\r\n")));

            // No candidates are configured, so the configuration section itself serves as the
            // settings root.
            return new XmlSettings(ConfigurationManager.GetSection(Section) as XmlNode,
                AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
        }

        [CanBeNull]
        protected virtual XmlSettings LoadSettings(string location)
        {
            if (location == null) throw new ArgumentNullException(nameof(location));
            // A missing file is not an error here; callers get null.
            if (!File.Exists(location)) return null;

            var doc = new XmlDocument();
            try
            {
                doc.Load(location);
            }
            catch (XmlException ex)
            {
                throw new BusinessLogicException(ErrorUids.Settings.Unspecified, 
                    string.Format(CultureInfo.InvariantCulture, "The settings file located at '{0}' is not a valid XML file.\nPlease make sure this file is a valid XML document!", location), ex);
            }

            if (doc.DocumentElement != null) doc.XInclude();

            // Decryption runs after XInclude, so it sees the document as XInclude left it. Any
            // decryption failure is rewrapped with the cryptography error id.
            var decryptXmlCommand = new DecryptXmlCommand {Document = doc};
            try
            {
                decryptXmlCommand.Execute();
            }
            catch (Exception ex)
            {
                throw new BusinessLogicException(ErrorUids.Settings.Cryptography,
                    string.Format(CultureInfo.InvariantCulture, "Failed to decrypt settings file '{0}'.", location), ex);
            }

            return new XmlSettings(doc.DocumentElement, location);
        }

        private static string ComplementSettingsFilePath(string path)
        {
            path = Environment.ExpandEnvironmentVariables(path);
            if (Path.IsPathRooted(path))
                return path;

            var setupInformation = AppDomain.CurrentDomain.SetupInformation;
            var dirPath = Path.GetDirectoryName(setupInformation.ConfigurationFile);
            // Relative candidates are based on the configuration file's directory, not on
            // BaseDirectory as in TryLoad.
            Assumes.NotNull(dirPath);

            path = Path.Combine(dirPath, path);
            return path;
        }
    }
}
