/*
 * Loads one configuration's XML file from the XML storage directory and keeps it as an XmlDocument
 * whose top-level nodes are indexed by name. Init must run once per instance before GetRootNode: a
 * second Init throws, and GetRootNode throws before the first. GetReader picks the file and opens
 * it, decompressing .gz files. GetConfigurationInfo uses GetReader to read only the
 * ConfigurationInfo element, without caching anything.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using update.Configuration.Entities;
using update.Configuration.Exceptions;
using update.Lib.Compression.GZip;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Configuration.Caches
{
    internal class XmlCache : IInitWithConfig
    {
        #region Public Properties

        public int ConfigId { get; private set; }

        #endregion

        #region IInitWithConfig Members

        public void Init(Configuration config)
        {
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }
            if (_isInitialized)
            {
                throw new InvalidOperationException("Duplicate initialization of a cache object.");
            }
            // Set before loading, so an instance whose load failed cannot be initialized again.
            _isInitialized = true;
            ConfigId = config.Id;
            // GetReader throws ConfigurationException unless storage is XML, and also when no
            // matching file exists.
            using (XmlTextReader reader = GetReader(config.Id))
            {
                Init(reader);
            }
        }

        #endregion

        #region Private and internal

        private bool _isInitialized;

        private XmlDocument _doc;

        /// <summary>
        /// Children of the document element keyed by node name; null until Init has loaded the
        /// document.
        /// </summary>
        private Dictionary<string, XmlNode> _rootElements;

        /// <summary>
        /// Config_15.xml and Config_15.v2.gz match with ID 15. Config_15.txt and Config_15.Xml do
        /// not, since only all-lower or all-upper xml and gz endings are accepted.
        /// </summary>
        private static readonly Regex _regexFileNameConfigurationId = new Regex(@"Config_(?<ConfigurationId>[0-9]+)(\..+)*\.((xml)|(gz)|(XML)|(GZ))$", RegexOptions.Singleline | RegexOptions.Compiled);

        private static XmlTextReader GetReader(int configId)
        {
            Settings settings = Settings.Current;
            if (! settings.ConfigurationFromXmlStorage)
            {
                throw new ConfigurationException("Object can only be created if configuration is read from xml storage");
            }

            // The wildcard narrows the listing to names like Config_15.*, so Config_150.xml is not
            // listed; the regex then drops names without an accepted ending.
            string expectedFileIdentifier = string.Format(CultureInfo.InvariantCulture, "Config_{0}.*", configId);
            string[] fileNames = Directory.GetFiles(settings.XmlStoragePath, expectedFileIdentifier);
            int latest = -1;
            List<string> latestFilenames = new List<string>();
            foreach (string fileName in fileNames) // not all are config files
            {
                Match match = _regexFileNameConfigurationId.Match(fileName);
                if (! match.Success)
                {
                    continue;
                }
                Group configurationIdGroup = match.Groups["ConfigurationId"];
                if (configurationIdGroup == null
                    || ! configurationIdGroup.Success)
                {
                    continue;
                }
                int configurationId = configurationIdGroup.Value.TryParseInt32();
                if (configurationId < 0)
                {
                    continue;
                }
                // Keeps every file that shares the highest parsed ID; a higher ID discards the
                // earlier candidates, and negative parse results are skipped.
                if (configurationId > latest)
                {
                    latestFilenames.Clear();
                    latestFilenames.Add(fileName);
                    latest = configurationId;
                }
                else if (configurationId == latest)
                {
                    latestFilenames.Add(fileName);
                }
            }

            if (latestFilenames.Count < 1)
            {
                throw new ConfigurationException(string.Format(CultureInfo.InvariantCulture, "No file containing configuration id {0} could be found in '{1}'.", configId, settings.XmlStoragePath));
            }

            // If we find multiple files...
            // ...choose the file with the most recent last-changed date and issue a warning.
            string latestFileName = null;
            DateTime latestDateTime = DateTime.MinValue;
            // Among the candidates the newest last write time wins; on equal times, the file
            // listed first stays.
            foreach (string filename in latestFilenames)
            {
                if (File.GetLastWriteTime(filename) > latestDateTime)
                {
                    latestFileName = filename;
                    latestDateTime = File.GetLastWriteTime(latestFileName);
                }
            }
            if (latestFilenames.Count > 1)
            {
                Log.Current.Warning(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "There is more than 1 file containing configuration data for configuration id '{0}'. File '{1}' will be used, because it has a more recent file date.", latest, latestFileName));
            }

            // Null only if no candidate had a write time later than DateTime.MinValue.
            if (latestFileName == null)
            {
                throw new ConfigurationException(string.Format(CultureInfo.InvariantCulture, "No matching file containing configuration id {0} could be found in '{1}'.", configId, settings.XmlStoragePath));
            }

            Log.Current.Info(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "Loading configuration id {0} from '{1}'.", configId, latestFileName));
            XmlTextReader reader;
            // The extension test ignores case, so .GZ files are decompressed as well.
            if (String.Compare(Path.GetExtension(latestFileName), ".gz", StringComparison.OrdinalIgnoreCase) == 0)
            {
                reader = new XmlTextReader(new GZipInputStream(File.OpenRead(latestFileName)));
            }
            else
            {
                reader = new XmlTextReader(latestFileName);
            }
            // A null resolver stops the reader from fetching external DTDs or entities.
            reader.XmlResolver = null;
            return reader;
        }

        /// <summary>
        /// Loads the whole document with whitespace preserved and indexes the document element's
        /// child nodes; any failure becomes a ConfigurationException, and the reader is closed
        /// either way.
        /// </summary>
        private void Init(XmlReader reader)
        {
            try
            {
                _doc = new XmlDocument { PreserveWhitespace = true };
                _doc.Load(reader);
                // Created only after Load succeeded, so after a failed load GetRootNode keeps
                // throwing.
                _rootElements = new Dictionary<string, XmlNode>();
                if (_doc.DocumentElement == null)
                {
                    return;
                }
                // ChildNodes includes non-element nodes, so with whitespace preserved there are
                // keys such as #whitespace; for repeated names the last node wins.
                foreach (XmlNode node in _doc.DocumentElement.ChildNodes)
                {
                    _rootElements[node.Name] = node;
                }
            }
            catch (Exception ex)
            {
                throw new ConfigurationException("XmlCache could not be filled", ex);
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Reads the file again on every call and returns only the ConfigurationInfo element under
        /// XmlConfig; throws ConfigurationException when that element is absent.
        /// </summary>
        internal static ConfigurationInfo GetConfigurationInfo(int configId)
        {
            var info = new ConfigurationInfo();
            using (XmlTextReader reader = GetReader(configId))
            {
                var doc = new XmlDocument { PreserveWhitespace = true };
                doc.Load(reader);
                XmlNode configurationInfo = doc.SelectSingleNode("/XmlConfig/ConfigurationInfo");
                if (configurationInfo == null)
                {
                    throw new ConfigurationException(string.Format(CultureInfo.InvariantCulture, "No <ConfigurationInfo> XML node found in the configuration file for the configuration id \"{0}\"", configId));
                }
                info.ReadXml(new XmlNodeReader(configurationInfo));
            }
            return info;
        }

        /// <summary>
        /// A top-level element by name, or the document element when it has that name; null when neither is there.
        /// Throws if called before Init.
        /// </summary>
        public XmlNode GetRootNode(string name)
        {
            if (_rootElements == null)
            {
                throw new InvalidOperationException("You must not call method 'XmlCache.GetRootNode(...)' before the cache has been initialized.");
            }
            XmlNode node;
            // The document element itself (XmlConfig) is the root node of the whole configuration.
            return _rootElements.TryGetValue(name, out node) ? node : _doc.DocumentElement != null && _doc.DocumentElement.Name == name ? _doc.DocumentElement : null;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}(ConfigId:{1})", GetType().Name, ConfigId);
        }

        #endregion
    }
}
