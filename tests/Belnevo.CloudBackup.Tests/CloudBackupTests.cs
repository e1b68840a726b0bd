/*
 * Integration tests for the backup designer's calls: the agents, settings and scheduler managers,
 * a token service and an on-demand environment service, all hosted in-process on one loopback port
 * under different paths. Each test instance picks a free port and points the agents manager's
 * static agents-file path at a new temp file. It then opens the two agent hosts, the auth service
 * and the on-demand host, and Dispose tears all of them down. The two agents split the backup
 * types between them, so a Full backup needs both to be connected.
 */
namespace Belnevo.CloudBackup.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.ServiceModel;
    using System.Threading;
    using Belnevo.CloudBackup.Agent.Core;
    using Belnevo.CloudBackup.Agent.Core.Interfaces;
    using Belnevo.CloudBackup.Agent.Core.Model;
    using Belnevo.CloudBackup.AuthService.Client;
    using Belnevo.CloudBackup.OnDemand.Contracts;
    using Belnevo.CloudBackup.OnDemand.Contracts.Model;
    using Belnevo.CloudBackup.Services;
    using Xunit;

    /// <summary>
    /// The agents-file path is a static property, so it is shared by the whole process; running
    /// this collection serially stops one test instance from redirecting it while another is still
    /// using it.
    /// </summary>
    [CollectionDefinition("agents file", DisableParallelization = true)]
    public class AgentsFileCollection { }

    /// <summary>The designer's calls (update.Configuration.Designer) against the stand-ins of the agent, auth and on-demand services.</summary>
    [Collection("agents file")]
    public class CloudBackupTests : IDisposable
    {
        private readonly int port;
        /// <summary>
        /// The main agent serves Full, CrmDatabase and DesignerDatabase, and the child serves the
        /// other three types; FullBackupNeedsAnAgentForEveryType relies on this split.
        /// </summary>
        private readonly BackupAgentService main = new BackupAgentService(new[] { BackupType.Full, BackupType.CrmDatabase, BackupType.DesignerDatabase }, CryptographicAlgorithm.AES, "s3cret");
        private readonly BackupAgentService child = new BackupAgentService(new[] { BackupType.Win, BackupType.WebSite, BackupType.DesignerSite }, CryptographicAlgorithm.AES, "s3cret");
        private readonly ServiceHost mainHost, childHost, onDemandHost;
        private readonly AuthService auth;
        /// <summary>
        /// Read once per process; each constructor overwrites the value through SetValue(null,
        /// ...), so no test sees another test's file.
        /// </summary>
        private static readonly System.Reflection.PropertyInfo AgentsFile =
            typeof(BackupManagersFactory).Assembly.GetType("Belnevo.CloudBackup.Agent.Core.Managers.BackupAgentsManager").GetProperty("AgentsFilePath");
        private readonly IBackupAgentsManager agents = BackupManagersFactory.CreateAgentsManager();

        public CloudBackupTests()
        {
            // Binding to port 0 lets the OS choose a free loopback port; the listener is stopped
            // at once so that the service hosts below can bind to that number.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            // AgentsFilePath is settable for this; its class is internal, so it is reached by reflection.
            AgentsFile.SetValue(null, Path.Combine(Path.GetTempPath(), "agents-" + Guid.NewGuid().ToString("N") + ".xml"));
            // Every host uses the same port and differs only by path, which is all Url and Agent
            // vary.
            mainHost = Hosting.Serve(main, Url("backups"));
            childHost = Hosting.Serve(child, Url("children"));
            auth = new AuthService(Url("AuthService/"), TimeSpan.FromMinutes(5));
            // The on-demand service gets this same auth instance, so tokens it issues are accepted
            // there, while "forged" faults; GetVersions later returns exactly the "11.2" given
            // here.
            onDemandHost = Hosting.Serve(new OnDemandService(auth, "11.2"), Url("OnDemandService/"));
        }

        public void Dispose()
        {
            // Abort closes each host at once without waiting for calls in progress; one test has
            // already aborted mainHost before this runs.
            mainHost.Abort();
            childHost.Abort();
            onDemandHost.Abort();
            auth.Dispose();
            // File.Delete does not throw when the file is absent, so a test that never wrote the
            // agents file still disposes cleanly.
            File.Delete((string)AgentsFile.GetValue(null));
        }

        private string Url(string app) => "http://127.0.0.1:" + port + "/" + app;

        /// <summary>
        /// The port is passed as a string; with app "backups" this agent resolves to the same
        /// address as Url("backups").
        /// </summary>
        private AgentInfo Agent(string app) => new AgentInfo { ServerName = "127.0.0.1", ServerPort = port.ToString(), AppName = app };

        [Fact]
        public void ConnectListAndDisconnectAnAgent()
        {
            Assert.True(agents.ConnectAgent(Agent("backups")));
            // Connecting the same agent a second time returns false, and LoadAgents then holds
            // exactly one entry.
            Assert.False(agents.ConnectAgent(Agent("backups")));
            var listed = agents.LoadAgents().Single();
            Assert.Equal(new Uri(Url("backups")), listed.GetServiceUrl());
            Assert.False(string.IsNullOrEmpty(listed.Token));
            Assert.Empty(agents.GetBackups(BackupType.Full));

            agents.DisconnectAgent(listed);
            // Once the only agent is disconnected, asking for Full backups faults instead of
            // returning an empty list.
            Assert.Throws<FaultException>(() => agents.GetBackups(BackupType.Full));
        }

        [Fact]
        public void FullBackupRunsOnEveryAgentAndRestoresFromThem()
        {
            agents.ConnectAgent(Agent("children"));
            agents.ConnectAgent(Agent("backups"));

            var id = agents.CreateBackup(BackupType.Full);
            var task = agents.GetTasks(new[] { id }, false).Single();
            // The task is already Done right after CreateBackup returns, with no polling, unlike
            // the restore below.
            Assert.Equal(new object[] { BackupType.Full, BackupOperation.Backup, BackupOperationStatus.Done }, new object[] { task.Type, task.Operation, task.Status });
            Assert.True(task.Info.IsEncrypted);
            // The Win backup that this Full run made on the child agent is listed with the Full
            // backup's id as its bucket.
            Assert.Equal(id, agents.GetBackups(BackupType.Win).Single().BucketId);

            var restoreId = agents.RestoreBackup(new BackupInfo { Type = BackupType.Full, Name = task.Info.Name });
            // The restore finishes asynchronously; SpinUntil polls for up to 20000 ms and returns
            // false on timeout, which fails the assert.
            Assert.True(SpinWait.SpinUntil(() => agents.GetTasks(new[] { restoreId }, false).Single().Status == BackupOperationStatus.Done, 20000));
            // Restoring by type alone picks the one existing Win backup, as the name comparison
            // shows.
            var winRestore = agents.GetTasks(new[] { agents.RestoreBackup(BackupType.Win) }, false).Single();
            Assert.Equal(agents.GetBackups(BackupType.Win).Single().Name, winRestore.Info.Name);
            // An unknown backup name yields a task in Error status rather than an exception.
            var missing = agents.GetTasks(new[] { agents.RestoreBackup(new BackupInfo { Type = BackupType.Win, Name = "none" }) }, false).Single();
            Assert.Equal(BackupOperationStatus.Error, missing.Status);
        }

        [Fact]
        public void FullBackupNeedsAnAgentForEveryType()
        {
            agents.ConnectAgent(Agent("children"));
            // Only the child is connected, so the three types served only by main are missing and
            // are listed in that order.
            var e = Assert.Throws<InvalidOperationException>(() => agents.CreateBackup(BackupType.Full));
            Assert.Equal("Agents to perform Full, CrmDatabase, DesignerDatabase not connected.", e.Message);
            // With no Win backup made, restoring by type returns null instead of a task id.
            Assert.Null(agents.RestoreBackup(BackupType.Win));
        }

        [Fact]
        public void SettingsAndScheduleReachTheAgents()
        {
            agents.ConnectAgent(Agent("backups"));
            // The port in the folder name makes the value specific to this instance, so the
            // equality checks below cannot pass on a folder saved by another test.
            var settings = new Settings { StorageTypes = new[] { BackupStorageType.Folder }, StorageFolder = "/srv/backups-" + port };
            BackupManagersFactory.CreateSettingsManager().SaveSettings(settings);
            // The child connects only after the save and still receives the folder, so connecting
            // an agent hands it the current settings.
            agents.ConnectAgent(Agent("children"));
            Assert.Equal(settings.StorageFolder, main.Settings.StorageFolder);
            Assert.Equal(settings.StorageFolder, child.Settings.StorageFolder);
            Assert.Equal(settings.StorageFolder, BackupManagersFactory.CreateSettingsManager().LoadSettings().StorageFolder);

            var start = new DateTime(2030, 1, 7, 2, 0, 0);
            // WeekDays 1 and 5 come out as Monday and Friday, and 02:00 is taken from StartDate,
            // giving the child's description asserted below.
            var tasks = new[] { new SchedulerTask { TaskType = SchedulerTaskType.Weekly, BackupType = BackupType.Full, StartDate = start, WeekDays = new[] { 1, 5 } } };
            BackupManagersFactory.CreateSchedulerManager().SaveSchedulerTasks(tasks);
            Assert.Equal("Backup Weekly at 02:00 every Monday,Friday", child.Scheduler.Single().TriggerDescription);
            Assert.Equal(start, main.Scheduler.Single().StartDate);
            // The schedule is also kept locally, not only on the agents.
            Assert.Equal(tasks[0].TriggerDescription, BackupManagersFactory.CreateSchedulerManager().ReadSchedulerTasks().Single().TriggerDescription);
        }

        [Fact]
        public void SavedSettingsStayWhenAnAgentIsDown()
        {
            agents.ConnectAgent(Agent("backups"));
            // The host is aborted after connecting, so pushing the settings to this agent fails.
            mainHost.Abort();
            var settings = new Settings { StorageFolder = "/srv/down-" + port };
            // The failure surfaces as an InvalidOperationException that wraps the underlying error
            // as its InnerException.
            var e = Assert.Throws<InvalidOperationException>(() => BackupManagersFactory.CreateSettingsManager().SaveSettings(settings));
            Assert.NotNull(e.InnerException);
            // The local copy keeps the new folder even though pushing it to the agent failed.
            Assert.Equal(settings.StorageFolder, BackupManagersFactory.CreateSettingsManager().LoadSettings().StorageFolder);
        }

        [Fact]
        public void EncryptionConfigurationComesFromTheAgent()
        {
            agents.ConnectAgent(Agent("backups"));
            // The values come from the connected agent, which is why they match the main agent's
            // constructor arguments.
            var config = agents.GetEncryptionConfig();
            Assert.Equal(CryptographicAlgorithm.AES, config.CryptographicAlgorithm);
            Assert.Equal("s3cret", config.Password);
        }

        [Fact]
        public void SecurityTokenOnlyForKnownSerialsWithCloudBackup()
        {
            // SN-1 maps to client 7 with cloud backup allowed, and SN-2 maps to client 8 without
            // it.
            auth.AddCustomer("SN-1", 7, true);
            auth.AddCustomer("SN-2", 8, false);
            var client = new AuthServiceClient(Url("AuthService"), 10);
            // Both the async and the sync client calls are exercised; ClientOf maps the issued
            // token back to client 7.
            var granted = client.RequestSecurityTokenAsync("SN-1").GetAwaiter().GetResult();
            Assert.True(granted.CanAccessCloudBackup);
            Assert.Equal(7, auth.ClientOf(granted.SecurityToken));
            // A known serial without access still gets a response, but with the flag false and no
            // token.
            var refused = client.RequestSecurityToken("SN-2");
            Assert.False(refused.CanAccessCloudBackup);
            Assert.Null(refused.SecurityToken);
            // An unknown serial gets no response object at all.
            Assert.Null(client.RequestSecurityToken("SN-unknown"));
        }

        [Fact]
        public void TestEnvironmentLifecycle()
        {
            auth.AddCustomer("SN-1", 7, true);
            var token = new AuthServiceClient(Url("AuthService/"), 10).RequestSecurityToken("SN-1").SecurityToken;
            var client = new OnDemandServiceClient(new Uri(Url("OnDemandService/")));
            Assert.Equal(new[] { "11.2" }, client.GetVersions());
            var backupId = Guid.NewGuid();
            // The Create result is not checked; the new environment shows up in GetAll with this
            // backup id and Initialized status.
            client.Create(new CreateModel { AppSource = AppSource.Backup, DbSource = DbSource.Backup, BackupId = backupId.ToString(), Version = 11 }, null, token, true);

            var vm = client.GetAll(token).Single();
            Assert.Equal(new object[] { backupId, TestEnvironmentStatus.Initialized }, new object[] { vm.BackupId, vm.Status });
            // The lifecycle goes Initialized, Up after Start, then Exited after Stop.
            Assert.True(client.Start(vm.Id, token));
            Assert.Equal(TestEnvironmentStatus.Up, client.GetAll(token).Single().Status);
            Assert.True(client.Stop(vm.Id, token));
            // A second Stop on an environment that is already stopped returns false.
            Assert.False(client.Stop(vm.Id, token));
            Assert.Equal(TestEnvironmentStatus.Exited, client.GetAll(token).Single().Status);
            Assert.True(client.Delete(vm.Id, token));
            Assert.Empty(client.GetAll(token));
            // An unrecognised token faults rather than returning an empty list.
            Assert.Throws<FaultException>(() => client.GetAll("forged"));
        }
    }
}
