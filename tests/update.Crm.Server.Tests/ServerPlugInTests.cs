using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Crm.Server.Jobs;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Jobs;
using update.Lib.Extensions;
using update.Lib.Jobs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace update.Crm.Server.Tests
{
    /// <summary>
    /// A host that loads the plug-ins as the web program does: the configuration (the web program's Config_*.xml), the
    /// CRM base on the core stand-in (over a copy of its sample data: user SU, to-do 1-1 due for SU), the application
    /// layer and the server plug-in with a Jobs section, which logs in the user of type Server and runs the jobs on the
    /// application's job manager. The tests share it: the sessions of the jobs stay open until the host ends.
    /// </summary>
    public sealed class ServerHost : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "update.Crm.Server.Tests." + Guid.NewGuid().ToString("N"));
        private readonly string _currentDirectory = Environment.CurrentDirectory;

        public ServerHost()
        {
            var system = Path.Combine(_folder, "system");
            Directory.CreateDirectory(system);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "crm-data.xml"), DataFile);
            foreach (var config in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "system"), "Config_*.xml"))
            {
                File.Copy(config, Path.Combine(system, Path.GetFileName(config)));
            }

            var user = "<Name>SU</Name><Password>crm</Password></User>";
            var settingsFile = Path.Combine(_folder, "settings.xml");
            File.WriteAllText(settingsFile, "<settings><update.lib><Logging logLevel='Info'><Writer type='update.Lib.Logging.Writers.FileLogWriter, update.Lib' name='file' filePath='" +
                Path.Combine(_folder, "host.log") + "' closeOnIdleTimeout='0'/><Channel writerName='file'/></Logging><PlugIns>" +
                "<PlugIn type='update.Configuration.PlugIn, update.Configuration'/><PlugIn type='update.Crm.Base.PlugIn, update.Crm'/><PlugIn type='update.Crm.PlugIn, update.Crm.Application'/>" +
                "<PlugIn type='update.Crm.Server.PlugIn, update.Crm.Server'><MaxConcurentJobs>2</MaxConcurentJobs></PlugIn></PlugIns></update.lib>" +
                "<update.configuration><XmlStoragePath>.</XmlStoragePath><ApplicationName>update.crm</ApplicationName></update.configuration>" +
                "<update.crm.base><SystemFolder>" + system + "</SystemFolder><CoreSystemFolder>" + _folder + "</CoreSystemFolder><ApplicationType>Web</ApplicationType><Users>" +
                "<User type='Default'>" + user + "<User type='Special'>" + user + "<User type='Server'>" + user + "</Users>" +
                "<AuthenticationSettings validationKey='0102030405060708090A0B0C0D0E0F10' decryptionKey='0102030405060708090A0B0C0D0E0F101112131415161718'/></update.crm.base>" +
                "<update.crm.core type='update.Crm.Core.CoreApplication, update.Crm.Core'><Settings><core><data><file>crm-data.xml</file></data></core></Settings></update.crm.core>" +
                "<update.crm><Server><Jobs><Job name='EscalateTodos' schedule='0 3 * * *' type='update.Crm.Server.Jobs.EscalateTodosJob, update.Crm.Server'/></Jobs></Server></update.crm>" +
                "</settings>");
            HostingEnvironment.Create(() => new DefaultHostingEnvironment { Name = "test", SettingsLocation = settingsFile });
        }

        public string DataFile => Path.Combine(_folder, "crm-data.xml");

        public void Dispose()
        {
            HostingEnvironment.Dispose();
            Environment.CurrentDirectory = _currentDirectory;
            Directory.Delete(_folder, true);
        }
    }

    public class ServerPlugInTests : IClassFixture<ServerHost>
    {
        private readonly ServerHost _host;

        public ServerPlugInTests(ServerHost host)
        {
            _host = host;
        }

        private XElement Record(string area, string id)
        {
            return XDocument.Load(_host.DataFile).Descendants("record").Single(r => (string)r.Attribute("area") == area && (string)r.Attribute("id") == id);
        }

        private static string Value(XElement record, int field)
        {
            return record.Elements("value").Where(v => (int)v.Attribute("field") == field).Select(v => v.Value).SingleOrDefault();
        }

        [Fact]
        public void JobOfTheJobsSectionIsQueuedForItsNextDueTimeOnTheApplicationsJobManager()
        {
            var jobs = Application.Current.Get<IJobManager>();
            // What the job manager does at each heartbeat.
            jobs.Schedule.Schedule(jobs);

            var job = Assert.Single(jobs.QueuedJobs, j => j.Name == "EscalateTodos");
            Assert.Equal(JobStatus.Pending, job.Status);
            Assert.Equal(DateTime.Today.AddHours(DateTime.Now.Hour < 3 ? 3 : 27), job.Due);
            Assert.Equal(2, jobs.MaxNumberOfConcurentJobs);
            // The licence check: the edition is never enterprise, so no out-of-process job manager takes over.
            Assert.IsNotType<JobManagerEnterprise>(jobs);
        }

        [Fact]
        public void DueToDoOfTheServerUserRunsAsToDoJobAndIsMarkedWithItsResult()
        {
            var jobs = Application.Current.Get<IJobManager>();
            jobs.Enqueue(new ScheduledJobDescription { JobName = "MonitorTodos", JobType = typeof(MonitorTodosJob) }).Wait();

            var todoJob = jobs.FindJobByExternalKey(RecordUid.From("TD", RecordId.FromStatNoSeqNo(1, 1)).ToString());
            todoJob.Wait();
            Assert.Equal("Build the calendars", todoJob.Name);
            Assert.Equal(JobStatus.Failed, todoJob.Status);
            Assert.Equal("The CRM core stand-in has no calendar engine.", todoJob.Error.Message);

            // The to-do is finished without success (state Error) and its message tells why.
            Assert.Equal("6", Value(Record("TD", "1-1"), 18));
            var message = Record("MD", "1-1");
            Assert.Equal(new[] { "1", "1" }, new[] { Value(message, 4007), Value(message, 4008) });
            Assert.EndsWith("The CRM core stand-in has no calendar engine.", Value(message, 8));

            // A to-do due yesterday at 23:59 is due, though 23:59 has not come yet today.
            IBusinessObject overdue;
            using (Session.CreateScope())
            {
                Application.Current.Get<ISessionFactory>().CreateSession(Session.Current, "Server");
                overdue = new Todo(Session.Current);
                // Of rep 1, of type 5 (owner), started (1), to build the calendars (like to-do 1-1).
                overdue.Set(0, "1");
                overdue.Set(4, "5");
                overdue.Set(5, "1");
                overdue.Set(18, "1");
                overdue.Set(34, "17;20260101;20261231");
                overdue.Set(7, DateTime.Today.AddDays(-1));
                overdue.Set(8, new TimeSpan(23, 59, 0));
                overdue.New();
            }
            jobs.Enqueue(new ScheduledJobDescription { JobName = "MonitorTodos", JobType = typeof(MonitorTodosJob) }).Wait();
            var overdueJob = jobs.FindJobByExternalKey(overdue.Uid.ToString());
            Assert.NotNull(overdueJob);
            overdueJob.Wait();
            Assert.Equal("The CRM core stand-in has no calendar engine.", overdueJob.Error.Message);
        }
    }
}
