using System;
using System.Xml;
using update.Lib.Contracts.Services;

namespace update.Lib.Settings
{
    /// <summary>
    /// Serves the sections of loaded XML settings: a path such as "update.lib/Logging" is selected
    /// below the settings root; a null or empty path gives the root itself.
    /// </summary>
    public class DefaultXmlSettingsProvider : IXmlSettingsProvider
    {
        private readonly XmlSettings _settings;

        public DefaultXmlSettingsProvider(XmlSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _settings = settings;
        }

        public XmlNode GetSection(string path)
        {
            var root = _settings.XmlRootNode;
            if (root == null || string.IsNullOrEmpty(path)) return root;

            return root.SelectSingleNode(path);
        }
    }
}
