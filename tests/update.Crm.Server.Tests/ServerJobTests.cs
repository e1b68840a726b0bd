/*
 * Starts a real host from a generated settings file that loads the CRM server plug-in. The host's
 * services get a logged-in core session as ISession, and a job is then run through the host's job
 * manager. The constructor must create the hosting environment before Application.Current is used,
 * and Dispose shuts the host down before deleting the folder that holds its data and log file.
 */
using System;
using System.IO;
using update.Crm.Core.Contracts;
using update.Crm.Server.Jobs;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using Xunit;
using LanguageCode = update.Lib.Contracts.LanguageCode;

namespace update.Crm.Server.Tests
{
    /// <summary>
    /// The host loads the server plug-in (without a Jobs section it schedules nothing), and the host's job manager runs
    /// the server jobs through the plug-in's job factory on the CRM core stand-in (a copy of its sample data file).
    /// </summary>
    public class ServerJobTests : IDisposable
    {
        /// <summary>
        /// A unique temp folder per test instance holds the data copy, the settings and the log.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "update.Crm.Server.Tests." + Guid.NewGuid().ToString("N"));

        public ServerJobTests()
        {
            Directory.CreateDirectory(_folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "crm-data.xml"), Path.Combine(_folder, "crm-data.xml"));
            var settingsFile = Path.Combine(_folder, "settings.xml");
            // Logging goes to host.log in the folder (closeOnIdleTimeout 0). The server plug-in is
            // marked required, and there is no Jobs section.
            File.WriteAllText(settingsFile, "<settings><update.lib><Logging logLevel='Info'><Writer type='update.Lib.Logging.Writers.FileLogWriter, update.Lib' name='file' filePath='" +
                Path.Combine(_folder, "host.log") + "' closeOnIdleTimeout='0'/><Channel writerName='file'/></Logging>" +
                "<PlugIns><PlugIn type='update.Crm.Server.PlugIn, update.Crm.Server' required='true'/></PlugIns></update.lib></settings>");
            // The factory builds the environment from the settings file; from here on,
            // Application.Current is the host's service container.
            HostingEnvironment.Create(() => new DefaultHostingEnvironment { Name = "test", SettingsLocation = settingsFile });

            // The engine is loaded by name and logged into the copied data folder.
            var core = (IApplication)Activator.CreateInstance(Type.GetType("update.Crm.Core.CoreApplication, update.Crm.Core", true));
            core.Login(new LoginRequest { Username = "SU", Password = "crm", Path = _folder });
            var session = core.CreateSession();
            session.Login(new UserLoginRequest { Username = "SU", Password = "crm", Language = LanguageCode.Invalid });
            // The logged-in session is added to the host's services as ISession before any job is
            // queued.
            Application.Current.Add<ISession>(session);
        }

        public void Dispose()
        {
            // The host, whose log file lives in the folder, is disposed before the folder is
            // deleted.
            HostingEnvironment.Dispose();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Enqueues on the host's job manager and blocks until the job finishes. The returned job
        /// then carries its final Status and Error.
        /// </summary>
        private static IQueuedJob Run(JobDescription description)
        {
            var queued = Application.Current.Get<IJobManager>().Enqueue(description);
            queued.Wait();
            return queued;
        }

        [Fact]
        public void ScheduledJobIsMadeByTheJobFactoryAndCallsTheCoreEngine()
        {
            // The job is described by type only; the job manager has it built and runs it against
            // the session added in the constructor.
            var job = Run(new ScheduledJobDescription { JobName = "escalate", JobType = typeof(EscalateTodosJob) });

            // Error must be null and the status Completed.
            Assert.Null(job.Error);
            Assert.Equal(JobStatus.Completed, job.Status);
        }
    }
}
