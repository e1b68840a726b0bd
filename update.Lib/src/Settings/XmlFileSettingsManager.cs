using System.IO;

namespace update.Lib.Settings
{
    public interface IXmlFileSettingsManager
    {
        string BaseDirectory { get; }

        XmlSettings TryLoad(string location);
    }

    /// <summary>
    /// Loads settings files through the <see cref="DefaultXmlFileSettingsManager"/>.
    /// </summary>
    public static class XmlFileSettingsManager
    {
        /// <summary>
        /// The directory of the settings file named by the application's configuration.
        /// </summary>
        public static string DefaultSettingsBaseDirectory
        {
            get { return new DefaultXmlFileSettingsManager().BaseDirectory; }
        }

        /// <summary>
        /// Loads the first of the files that exists (relative paths are taken from
        /// <see cref="DefaultSettingsBaseDirectory"/>); with no file given, the default settings.
        /// </summary>
        public static XmlSettings TryGetSettings(params string[] locations)
        {
            var manager = new DefaultXmlFileSettingsManager();

            if (locations == null || locations.Length == 0) return manager.TryLoad(null);

            foreach (var location in locations)
            {
                var settings = manager.TryLoad(location);
                if (settings != null) return settings;
            }

            return null;
        }
    }
}
