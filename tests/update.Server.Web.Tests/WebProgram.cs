using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace update.Server.Web.Tests
{
    /// <summary>
    /// A copy of web/ (with this assembly in its bin and the given plug-ins, updates and edits in its settings),
    /// started with its <c>run</c> script the way a user starts the web program, and called with curl.
    /// </summary>
    public sealed class WebProgram : IDisposable
    {
        private readonly Process _run;

        public WebProgram(string plugIns = "", string updates = "", Action<XmlDocument> editSettings = null)
        {
            Folder = Path.Combine(Path.GetTempPath(), "update.Server.Web.Tests." + Guid.NewGuid().ToString("N"));
            var web = Path.Combine(FindRoot(), "web");
            foreach (var file in Directory.GetFiles(web, "*", SearchOption.AllDirectories).Where(f => !f.Contains("/App_Data/") && !f.Contains("/obj/")))
            {
                Copy(file, Path.Combine(Folder, file.Substring(web.Length + 1)));
            }
            // The CRM core stand-in starts on a fresh copy of its sample data, whatever earlier runs wrote to web/bin/data.
            var sampleData = Path.Combine(FindRoot(), "stubs", "update.Crm.Core", "data", "crm-data.xml");
            if (File.Exists(sampleData) && Directory.Exists(Path.Combine(Folder, "bin", "data")))
            {
                File.Copy(sampleData, Path.Combine(Folder, "bin", "data", "crm-data.xml"), true);
            }
            var tests = Path.GetDirectoryName(new Uri(typeof(WebProgram).Assembly.CodeBase).LocalPath);
            foreach (var file in Directory.GetFiles(tests, "*.dll"))
            {
                Copy(file, Path.Combine(Folder, "bin", Path.GetFileName(file)));
            }
            var settings = new XmlDocument();
            settings.Load(Path.Combine(Folder, "settings.xml"));
            settings.SelectSingleNode("//PlugIns").InnerXml += plugIns;
            settings.SelectSingleNode("//AutoUpdate").InnerXml += updates;
            editSettings?.Invoke(settings);
            settings.Save(Path.Combine(Folder, "settings.xml"));

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _run = Process.Start(new ProcessStartInfo("sh", Path.Combine(Folder, "run") + " " + port)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            });
            var error = _run.StandardError.ReadToEndAsync();
            Address = _run.StandardOutput.ReadLine();
            if (Address == null)
            {
                _run.WaitForExit();
                Error = error.Result;
            }
        }

        public string Folder { get; }

        /// <summary>The address that run prints, or null when the start failed.</summary>
        public string Address { get; }

        /// <summary>What run wrote to stderr when the start failed.</summary>
        public string Error { get; }

        public int ExitCode => _run.ExitCode;

        public string Log => File.ReadAllText(Path.Combine(Folder, "App_Data", "web.log"));

        /// <summary>Calls curl with the arguments; the URL is relative to the address. Returns headers and body.</summary>
        public string Curl(string url, params string[] arguments)
        {
            var curl = Process.Start(new ProcessStartInfo("curl", "-s -i " + string.Join(" ", arguments.Select(a => "'" + a + "'")) + " '" + Address + url + "'")
            {
                UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = Folder
            });
            var output = curl.StandardOutput.ReadToEnd();
            curl.WaitForExit();
            return output;
        }

        public void Dispose()
        {
            if (!_run.HasExited)
            {
                Process.Start("kill", "-TERM " + _run.Id).WaitForExit();
                _run.WaitForExit(30000);
            }
            Directory.Delete(Folder, true);
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            if (!File.Exists(to))
            {
                File.Copy(from, to);
            }
        }

        internal static string FindRoot()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "web", "run")))
            {
                folder = Path.GetDirectoryName(folder.TrimEnd('/')) ?? throw new DirectoryNotFoundException("web/run");
            }
            return folder;
        }
    }

    /// <summary>
    /// A test that starts the web program; it skips itself only when nginx or mono-fastcgi-server4 is not installed.
    /// </summary>
    public sealed class WebFactAttribute : FactAttribute
    {
        public WebFactAttribute()
        {
            if (!File.Exists("/usr/sbin/nginx") || !File.Exists("/usr/bin/fastcgi-mono-server4"))
            {
                Skip = "nginx-light or mono-fastcgi-server4 is not installed (apt-get install nginx-light mono-fastcgi-server4).";
            }
        }
    }
}
