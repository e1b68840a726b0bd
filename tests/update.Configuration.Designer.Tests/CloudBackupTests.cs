using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Web.UI;
using Belnevo.CloudBackup.Agent.Core;
using Belnevo.CloudBackup.Agent.Core.Model;
using Belnevo.CloudBackup.Services;
using update.Configuration.Designer.Pages;
using Xunit;

namespace update.Configuration.Designer.Tests
{
    /// <summary>The designer's cloud backup channel and page against the stand-ins of the agent, auth and on-demand services.</summary>
    public class CloudBackupTests : IDisposable
    {
        private static readonly System.Reflection.PropertyInfo AgentsFile =
            typeof(BackupManagersFactory).Assembly.GetType("Belnevo.CloudBackup.Agent.Core.Managers.BackupAgentsManager").GetProperty("AgentsFilePath");
        private readonly int _port;
        private readonly ServiceHost _agent, _onDemand;
        private readonly AuthService _auth;

        public CloudBackupTests()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            AgentsFile.SetValue(null, Path.Combine(Path.GetTempPath(), "agents-" + Guid.NewGuid().ToString("N") + ".xml"));
            _auth = new AuthService(Url("AuthService/"), TimeSpan.FromMinutes(5));
            _auth.AddCustomer("SN-1", 7, true);
            // Mono's ServiceHost.Open leaves an ambient transaction on its thread, which the
            // database connections would join; the services are opened on another thread.
            _agent = Task.Run(() => Hosting.Serve(new BackupAgentService((BackupType[])Enum.GetValues(typeof(BackupType)), CryptographicAlgorithm.AES, ""), Url("backups"))).Result;
            _onDemand = Task.Run(() => Hosting.Serve(new OnDemandService(_auth, "11.2"), Url("OnDemandService/"))).Result;
        }

        public void Dispose()
        {
            _agent.Abort();
            _onDemand.Abort();
            _auth.Dispose();
            File.Delete((string)AgentsFile.GetValue(null));
        }

        private string Url(string app) => "http://127.0.0.1:" + _port + "/" + app;

        private DesignerHost Start() => new DesignerHost(
            "", "<EnableAnonymousAccess/>",
            "<Serial>SN-1</Serial><AuthServiceEndpoint>" + Url("AuthService/") + "</AuthServiceEndpoint><OnDemandServiceEndpoint>" + Url("OnDemandService/") + "</OnDemandServiceEndpoint>");

        /// <summary>An agent is connected through the channel once, a CRM database backup is made and its task is listed.</summary>
        [Fact]
        public void ChannelConnectsAnAgentAndBacksUpTheCrmDatabase()
        {
            using (var host = Start())
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                var agent = "{\"ServerName\":\"127.0.0.1\",\"ServerPort\":\"" + _port + "\",\"AppName\":\"backups\"}";
                Assert.Contains("\"success\":true", host.Send("/api/cloud-backup/add-agent", agent));
                Assert.Contains("Agent already added.", host.Send("/api/cloud-backup/add-agent", agent));

                var created = host.Send("/api/cloud-backup/create-backup", "{\"type\":\"CrmDatabase\"}");
                var taskId = created.Substring(created.IndexOf("\"error\":\"", StringComparison.Ordinal) + 9, 32);
                var tasks = host.Send("/api/cloud-backup/get-tasks", "[[\"" + taskId + "\"]]");
                Assert.Contains("\"type\":\"CRM Database\"", tasks);
                Assert.Contains("\"operation\":\"Backup\"", tasks);
            }
        }

        /// <summary>
        /// The page asks the auth service whether the serial may use cloud backup, writes its model
        /// (agents, database backups, versions, test environments), and the channel then builds a
        /// test environment with the token the page kept.
        /// </summary>
        [Fact]
        public void PageWritesTheModelAndTheChannelCreatesATestEnvironment()
        {
            using (var host = Start())
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                host.Send("/api/cloud-backup/add-agent", "{\"ServerName\":\"127.0.0.1\",\"ServerPort\":\"" + _port + "\",\"AppName\":\"backups\"}");
                host.Send("/api/cloud-backup/create-backup", "{\"type\":\"CrmDatabase\"}");

                var model = host.Render(new TestPage(), "/designer/cloudbackups.aspx");
                Assert.Contains("\"serverPort\":\"" + _port + "\"", model);
                Assert.Contains("\"backups\":{\"CrmDatabase\":[{\"id\":\"CrmDatabase-", model);
                Assert.Contains("\"onDemandVersions\":[\"11.2\"]", model);

                var backupId = Guid.NewGuid().ToString();
                Assert.Contains("\"success\":true", host.Send("/api/cloud-backup/add-vm", "{\"AppSource\":\"Backup\",\"DbSource\":\"Backup\",\"BackupId\":\"" + backupId + "\",\"Version\":11}"));
                Assert.Contains("\"backupId\":\"" + backupId + "\"", host.Send("/api/cloud-backup/get-test-environments"));
            }
        }

        /// <summary>A pending task of another type than the CRM database, as an agent lists it, is in the page's model with its type's name.</summary>
        [Fact]
        public void PageListsPendingTasksOfEveryBackupType()
        {
            using (var host = Start())
            {
                host.Send("/api/session/access?configId=1&verticalId=0");
                host.Send("/api/cloud-backup/add-agent", "{\"ServerName\":\"127.0.0.1\",\"ServerPort\":\"" + _port + "\",\"AppName\":\"backups\"}");
                var tasks = (System.Collections.Generic.List<BackupTask>)typeof(BackupAgentService).GetField("tasks", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(_agent.SingletonInstance);
                tasks.Add(new BackupTask { Id = "site", Operation = BackupOperation.Backup, Type = BackupType.WebSite, Status = BackupOperationStatus.BackingUp });
                Assert.Contains("\"operation\":\"Backup\",\"type\":\"CRM Web Site\"", host.Render(new TestPage(), "/designer/cloudbackups.aspx"));
            }
        }

        /// <summary>
        /// get-fields reads the CRM's fields from the web program that CrmWebUrl names, through its administration
        /// channel, which answers them to a POST of the info area only, after a login that posts the user and password
        /// in the body (here a listener that answers as it does).
        /// </summary>
        [Fact]
        public void GetFieldsReadsTheFieldsFromTheWebProgramsAdministrationChannel()
        {
            using (var web = new HttpListener())
            using (var host = new DesignerHost("", "<EnableAnonymousAccess/>", "<CrmWebUrl>" + Url("").TrimEnd('/') + "</CrmWebUrl><CrmWebPassword>crm</CrmWebPassword>"))
            {
                web.Prefixes.Add(Url("api/"));
                web.Start();
                Task.Run(() =>
                {
                    for (var i = 0; i < 2; i++)
                    {
                        var context = web.GetContext();
                        var request = context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " " + new StreamReader(context.Request.InputStream).ReadToEnd();
                        context.Response.StatusCode = request == "POST /api/authentication/login [{\"UserName\":\"SU\",\"Password\":\"crm\"}]" || request == "POST /api/administration/get-fields [\"FI\"]" ? 200 : 404;
                        using (var writer = new StreamWriter(context.Response.OutputStream))
                            writer.Write("[{\"fieldId\":2,\"label\":\"Company\",\"sqlName\":\"Company\"}]");
                    }
                });
                host.Send("/api/session/access?configId=1&verticalId=0");
                Assert.Contains("\"2\":{\"fieldId\":2,\"fielName\":\"Company\",\"sqlName\":\"Company\"}", host.Send("/api/cloud-backup/get-fields", "[\"FI\"]"));
            }
        }

        /// <summary>
        /// Renders what the page's markup does: the model once the service is available. As on
        /// Mono, the availability check resumes after its await on a pool thread that has none of
        /// the request's context.
        /// </summary>
        private sealed class TestPage : CloudBackups
        {
            protected override void Render(HtmlTextWriter writer)
            {
                Task<bool> available;
                using (ExecutionContext.SuppressFlow())
                    available = GetServiceAvailability();
                if (available.Result)
                    WriteScripts();
            }
        }
    }
}
