using System;
using System.IO;
using update.Lib.ComponentModel;

namespace update.Configuration.Tests
{
    /// <summary>
    /// A host whose settings load the configuration plug-in and read the configuration from
    /// Config_&lt;id&gt;.xml files in a temp folder (setting XmlStoragePath).
    /// </summary>
    internal sealed class ConfigurationHost : IDisposable
    {
        public ConfigurationHost()
        {
            Folder = Path.Combine(Path.GetTempPath(), "update.Configuration.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
        }

        public string Folder { get; }

        /// <summary>The PostgreSQL configuration database, when the test made one.</summary>
        public string ConnectionString { get; set; }

        /// <summary>Writes a file as the configuration export does, every file ending with its catalog usages.</summary>
        public void WriteConfig(int id, string collections)
        {
            File.WriteAllText(Path.Combine(Folder, "Config_" + id + ".xml"), "<XmlConfig>" + collections + "<CatalogUsages/></XmlConfig>");
        }

        /// <summary>Starts the host; the configuration is read from the Config_&lt;id&gt;.xml files unless the section says otherwise.</summary>
        public void Start(string configurationSection = null)
        {
            var settingsFile = Path.Combine(Folder, "settings.xml");
            File.WriteAllText(settingsFile,
                "<settings><update.lib>" +
                "<Logging logLevel='Warning'><Writer type='update.Lib.Logging.Writers.FileLogWriter, update.Lib' name='file' filePath='" + Path.Combine(Folder, "host.log") + "' closeOnIdleTimeout='0'/><Channel writerName='file'/></Logging>" +
                "<PlugIns><PlugIn type='update.Configuration.PlugIn, update.Configuration'/></PlugIns>" +
                "</update.lib><update.configuration>" + (configurationSection ?? "<XmlStoragePath>" + Folder + Path.DirectorySeparatorChar + "</XmlStoragePath>") +
                "</update.configuration></settings>");
            HostingEnvironment.Create(() => new DefaultHostingEnvironment { Name = "test", SettingsLocation = settingsFile });
        }

        public void Dispose()
        {
            if (HostingEnvironment.Current != null)
            {
                HostingEnvironment.Dispose();
            }
            Directory.Delete(Folder, true);
        }
    }
}
