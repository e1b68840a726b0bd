/*
 * Gives tests a running hosting environment. The constructor writes a settings file into a fresh
 * temp folder, naming a file logger and TestPlugIn, and creates the DefaultHostingEnvironment over
 * it. Dispose tears the environment down before deleting the folder. TestService is an exported
 * service that keeps the locator passed to Init, and TestPlugIn records its lifecycle calls in a
 * static list. Parallel test runs are off for the assembly, because HostingEnvironment and that
 * list are static and shared by all tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.XPath;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace update.Lib.Tests
{
    /// <summary>
    /// Starts a <see cref="DefaultHostingEnvironment"/> over a settings file in a temp folder that
    /// names <see cref="TestPlugIn"/>.
    /// </summary>
    internal sealed class TestHost : IDisposable
    {
        /// <summary>
        /// extraSettings is spliced verbatim inside the update.lib element after Logging and
        /// PlugIns, so it must be well-formed XML elements or empty.
        /// </summary>
        public TestHost(string extraSettings = "")
        {
            Folder = Path.Combine(Path.GetTempPath(), "update.Lib.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            LogFile = Path.Combine(Folder, "host.log");
            var settingsFile = Path.Combine(Folder, "settings.xml");
            File.WriteAllText(settingsFile,
                "<settings><update.lib>" +
                "<Logging logLevel='Info'><Writer type='update.Lib.Logging.Writers.FileLogWriter, update.Lib' name='file' filePath='" + LogFile + "' closeOnIdleTimeout='0'/><Channel writerName='file'/></Logging>" +
                "<PlugIns><PlugIn type='update.Lib.Tests.TestPlugIn, update.Lib.Tests'/></PlugIns>" +
                extraSettings + "</update.lib></settings>");
            // Create takes a factory, and the cast relies on the returned environment being the
            // DefaultHostingEnvironment that factory built.
            Environment = (DefaultHostingEnvironment)HostingEnvironment.Create(() => new DefaultHostingEnvironment { Name = "test", SettingsLocation = settingsFile });
        }

        public string Folder { get; }

        public string LogFile { get; }

        public DefaultHostingEnvironment Environment { get; }

        public void Dispose()
        {
            // The environment is disposed before the folder is removed, since its log file lives
            // in that folder.
            HostingEnvironment.Dispose();
            Directory.Delete(Folder, true);
        }
    }

    public interface ITestService
    {
        IServiceLocator Services { get; }
    }

    /// <summary>
    /// The export is scoped to "update/Application"; Init receives the service locator, and
    /// Services then exposes it to a test.
    /// </summary>
    [Export(typeof(ITestService), Scope = "update/Application")]
    public class TestService : ITestService, IInitable
    {
        public IServiceLocator Services { get; private set; }

        public void Init(IServiceLocator services)
        {
            Services = services;
        }
    }

    public class TestPlugIn : PlugInBase
    {
        /// <summary>
        /// The list is static and never cleared here, so entries from every host built in one run
        /// accumulate in it.
        /// </summary>
        public static readonly List<string> Calls = new List<string>();

        protected override void Init(XPathNavigator settingsNavigator)
        {
            Calls.Add("Init");
        }

        protected override void Load()
        {
            Calls.Add("Load");
        }

        protected override void Dispose(bool isDisposing)
        {
            Calls.Add("Dispose");
        }
    }
}
