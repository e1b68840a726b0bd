/*
 * Shared fixture for the "host" collection. It creates a unique temp folder, writes a settings
 * file that logs to a file and lists three required plug-ins, and creates the hosting environment
 * from it so that Application.Current resolves services. Disposing it tears down the environment
 * and deletes the folder. Test parallelization is off for the whole assembly, so only one test at
 * a time uses the environment.
 */
using System;
using System.IO;
using update.Lib.ComponentModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace update.Lib.Services.Tests
{
    /// <summary>
    /// The host as the program starts it: a settings file whose plug-in list names update.Lib.Services, the PDF
    /// transformer's assembly and this assembly (for the XML processors it exports).
    /// </summary>
    public sealed class TestHost : IDisposable
    {
        public TestHost()
        {
            // The GUID suffix gives every run its own folder.
            Folder = Path.Combine(Path.GetTempPath(), "update.Lib.Services.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            var settingsFile = Path.Combine(Folder, "settings.xml");
            File.WriteAllText(settingsFile,
                "<settings><update.lib><Logging logLevel='Warning'><Writer type='update.Lib.Logging.Writers.FileLogWriter, update.Lib' name='file' filePath='" +
                Path.Combine(Folder, "host.log") + "' closeOnIdleTimeout='0'/><Channel writerName='file'/></Logging><PlugIns>" +
                "<PlugIn type='update.Lib.Services.PlugIn, update.Lib.Services' required='true'/>" +
                "<PlugIn assembly='update.PlugIns.Reporting.Pdf' required='true'/>" +
                "<PlugIn assembly='update.Lib.Services.Tests' required='true'/>" +
                "</PlugIns></update.lib></settings>");
            // The environment is built by the factory and reads its logging and plug-ins from
            // settingsFile.
            HostingEnvironment.Create(() => new DefaultHostingEnvironment { Name = "test", SettingsLocation = settingsFile });
        }

        public string Folder { get; }

        /// <summary>
        /// Overwrites any existing file of that name and returns the full path so callers can embed
        /// it in definitions.
        /// </summary>
        public string Write(string name, string content)
        {
            var path = Path.Combine(Folder, name);
            File.WriteAllText(path, content);
            return path;
        }

        public void Dispose()
        {
            // The environment goes first so its file log writer can release host.log before the
            // recursive delete removes the folder.
            HostingEnvironment.Dispose();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Binds the "host" collection name to one TestHost shared by every test class marked with it.
    /// </summary>
    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<TestHost>
    {
    }
}
