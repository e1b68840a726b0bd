/*
 * Hosts one social test: it writes a settings file into a temp folder, starts an HttpListener on a
 * free loopback port, and creates the hosting environment. With withCrm, it first builds a data
 * folder from the sample data merged with the social records, copies the configuration files, and
 * adds the configuration, CRM base and test-assembly plug-ins; after the host starts it opens a
 * session scope and logs in. Dispose undoes these steps in reverse. Test parallelization is
 * disabled for the assembly because every host replaces the process-wide hosting environment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using update.Crm.Contracts;
using update.Crm.Data;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace update.Crm.Social.Tests
{
    /// <summary>
    /// A host over a settings file in a temp folder that loads the social plug-ins, and a listener on 127.0.0.1 that
    /// plays the remote social service: it records each request and answers with what <see cref="Reply"/> computes.
    /// </summary>
    internal sealed class SocialHost : IDisposable
    {
        /// <summary>
        /// The listener plays the remote service, and its URL is written into the settings as both
        /// API URLs.
        /// </summary>
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "update.Crm.Social.Tests." + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Dispose restores this directory, since running the host can change the process's current
        /// directory.
        /// </summary>
        private readonly string _currentDirectory = Environment.CurrentDirectory;
        /// <summary>
        /// This is set only with withCrm.
        /// </summary>
        private IDisposable _sessionScope;

        public SocialHost(string plugIns, bool withCrm = false)
        {
            // Without withCrm, no CRM settings or CRM plug-ins are added.
            var extraSettings = "";
            if (withCrm)
            {
                // The CRM core stand-in over the sample data with the test's records (social-data.xml); users and ticket
                // keys of the CRM base; the configuration (the web program's Config_*.xml in the system folder), which
                // holds the texts.
                var data = Path.Combine(_folder, "data");
                Directory.CreateDirectory(data);
                var sample = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "crm-data.xml"));
                foreach (var record in XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "social-data.xml")).Descendants("record"))
                {
                    // A social record replaces any sample record with the same area and id
                    // attributes; records without a match are simply added.
                    sample.Root.Element("records").Elements().Where(r => (string)r.Attribute("area") == (string)record.Attribute("area") && (string)r.Attribute("id") == (string)record.Attribute("id")).Remove();
                    sample.Root.Element("records").Add(record);
                }
                sample.Save(Path.Combine(data, "crm-data.xml"));
                // Only Config_*.xml files are copied, into the folder given as SystemFolder.
                foreach (var config in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "system"), "Config_*.xml"))
                {
                    File.Copy(config, Path.Combine(_folder, Path.GetFileName(config)));
                }
                // The core engine gets the merged data folder as CoreSystemFolder. SU/crm is set
                // up as both Default and Special user, and the authentication keys are fixed
                // values for the test.
                extraSettings = "<update.configuration><XmlStoragePath>.</XmlStoragePath><ApplicationName>update.crm</ApplicationName></update.configuration>" +
                    "<update.crm.core type='update.Crm.Core.CoreApplication, update.Crm.Core'/><update.crm.base><SystemFolder>" + _folder +
                    "</SystemFolder><CoreSystemFolder>" + data + "</CoreSystemFolder><Users>" +
                    "<User type='Default'><Name>SU</Name><Password>crm</Password></User><User type='Special'><Name>SU</Name><Password>crm</Password></User></Users>" +
                    "<AuthenticationSettings validationKey='0102030405060708090A0B0C0D0E0F10' decryptionKey='0102030405060708090A0B0C0D0E0F101112131415161718'/></update.crm.base>";
                // These plug-ins are placed before the caller's. Loading this test assembly as a
                // plug-in makes its exports, such as NoPhoneInternationalFormat, available.
                plugIns = "<PlugIn type='update.Configuration.PlugIn, update.Configuration'/><PlugIn type='update.Crm.Base.PlugIn, update.Crm'/><PlugIn assembly='update.Crm.Social.Tests'/>" + plugIns;
            }

            var port = FreePort();
            Url = "http://127.0.0.1:" + port + "/api/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            // The listener and its thread start before the host, so plug-ins can call it during
            // startup. The thread is marked background so it does not keep the process alive.
            new Thread(Serve) { IsBackground = true }.Start();

            // This does nothing if the withCrm branch already created the folder through its data
            // subfolder.
            Directory.CreateDirectory(_folder);
            var settingsFile = Path.Combine(_folder, "settings.xml");
            // The Social section points both back ends at the listener. It sets the SD
            // authentication token to "token-1" and maps info area IA to site "site-7" for the CL
            // client.
            File.WriteAllText(settingsFile,
                "<settings><update.lib><Logging logLevel='Info'><Writer type='update.Lib.Logging.Writers.FileLogWriter, update.Lib' name='file' filePath='" +
                Path.Combine(_folder, "host.log") + "' closeOnIdleTimeout='0'/><Channel writerName='file'/></Logging><PlugIns>" + plugIns + "</PlugIns></update.lib>" +
                "<Social><SOCIAL_SD_APIURL>" + Url + "</SOCIAL_SD_APIURL><SOCIAL_SD_AuthToken>token-1</SOCIAL_SD_AuthToken>" +
                "<SOCIAL_CL_APIURL>" + Url + "</SOCIAL_CL_APIURL><SOCIAL_CL_ENVIRONMENT>{\"IA\":\"site-7\"}</SOCIAL_CL_ENVIRONMENT></Social>" + extraSettings + "</settings>");
            HostingEnvironment.Create(() => new DefaultHostingEnvironment { Name = "test", SettingsLocation = settingsFile });
            if (withCrm)
            {
                // The CRM base application (core engine stand-in over the data file), and a user session logged in.
                Application.Current.Get<ICrmBaseApplication>();
                // The scope makes Session.Current usable for the business objects and stays open
                // until Dispose.
                _sessionScope = Session.CreateScope();
                Session.Current.Get<ICrmBaseSession>().Login("SU", "crm", LanguageUid.Invalid, LoginOptions.None);
            }
        }

        /// <summary>
        /// The URL ends in "/api/", and request paths are logged without that prefix.
        /// </summary>
        public string Url { get; }

        /// <summary>
        /// Each entry holds the method and path joined by a space, the body, and the header text.
        /// The listener thread appends to it under a lock.
        /// </summary>
        public List<Tuple<string, string, string>> Requests { get; } = new List<Tuple<string, string, string>>();

        /// <summary>Method and path in, status and JSON body out.</summary>
        public Func<string, string, Tuple<int, string>> Reply { get; set; }

        /// <summary>
        /// The order is: session, host, working directory, listener, folder. Closing the listener
        /// ends the Serve loop.
        /// </summary>
        public void Dispose()
        {
            _sessionScope?.Dispose();
            HostingEnvironment.Dispose();
            Environment.CurrentDirectory = _currentDirectory;
            _listener.Close();
            Directory.Delete(_folder, true);
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext throws once the listener is closed, and the loop returns on that.
                try { context = _listener.GetContext(); } catch (Exception) { return; }
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var path = context.Request.Url.AbsolutePath.Substring("/api/".Length);
                // The request is logged before Reply is called, so a failing answer still leaves
                // the request in Requests.
                lock (Requests)
                    Requests.Add(Tuple.Create(context.Request.HttpMethod + " " + path, body, context.Request.Headers.ToString()));
                // Reply runs on the listener thread and must be set before the first request
                // arrives.
                var answer = Reply(context.Request.HttpMethod, path);
                var bytes = Encoding.UTF8.GetBytes(answer.Item2);
                context.Response.StatusCode = answer.Item1;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// Binding to port 0 lets the OS choose a free port. Its number is read and the probe
        /// released so HttpListener can use it.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}

namespace update.Crm.Social.Tests
{
    /// <summary>Stands in for the application layer's (update.Crm.Application) session provider of the international phone format: none is set.</summary>
    [Export(typeof(IPhoneInternationalFormatProvider), Scope = "update/Session")]
    public class NoPhoneInternationalFormat : IPhoneInternationalFormatProvider
    {
        /// <summary>
        /// Null means no international phone format is configured, and ValidationError is null as
        /// well.
        /// </summary>
        public string Format { get { return null; } }

        public string ValidationError { get { return null; } }

        /// <summary>
        /// Init needs no services here, so it does nothing.
        /// </summary>
        public void Init(IServiceLocator services)
        {
        }
    }
}
