/*
 * Sets up the server-side job environment from XML settings. Init reads the MaxConcurentJobs
 * setting into _maxConcurentJob, and Load later applies that value, so Init has to run first. Load
 * does nothing unless the update.crm/Server/Jobs section exists. Otherwise it creates a named
 * server session with a user session, registers the application as ISessionFactory, installs an
 * enterprise job manager when the license allows, caps concurrent jobs and hands the Jobs node to
 * ScheduleJob. Dispose releases the process launcher and the session that Load stored.
 */
using System;
using System.Xml;
using System.Xml.XPath;

using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Sessions;
using update.Lib.Extensions;
using update.Lib.Jobs;

namespace update.Crm.Server
{
    /// <summary>Provides a server side environment</summary>
    [ExecutorPlugIn(typeof(ExecutorPlugIn))]
    public class PlugIn : PlugInBase
    {
        private IServiceContainer _session;
        /// <summary>
        /// Fallback limit, truncated to an int: 4 processors give 6, and 3 processors give 4 (4.5
        /// truncated).
        /// </summary>
        private readonly int _defaultMaxCOncurentJobsCount = (int)(Environment.ProcessorCount * 1.5);
        private IProcessLauncher _processLauncher;

        private const string UpdateServerSessionId = "update.server.session";
        private const string UpdateServerUserAlias = "Server";

        private int _maxConcurentJob;

        protected override void Init(XPathNavigator settingsNavigator)
        {
            var maxConcurentJobsNavigator = settingsNavigator.SelectSingleNode("MaxConcurentJobs");
            // A missing node or a non-integer value falls back to the processor-based default. A
            // parsed value such as 0 or a negative number is kept as it is.
            if (maxConcurentJobsNavigator == null || !int.TryParse(maxConcurentJobsNavigator.Value, out _maxConcurentJob))
            {
                _maxConcurentJob = _defaultMaxCOncurentJobsCount;
            }
        }

        /// <summary>Loads plug-ins functionality.</summary>
        protected override void Load()
        {
            var settingsProvider = Services.Get<IXmlSettingsProvider>();
            var jobsNode = settingsProvider.GetSection("update.crm/Server/Jobs");

            // Without a Jobs section, Load leaves _session and _processLauncher null, which is why
            // Dispose checks both before disposing.
            if (jobsNode == null)
            {
                return;
            }

            var sessionManager = Services.Get<ISessionManager>();
            _session = sessionManager.CreateSession(UpdateServerSessionId);

            var application = Services.Get<ICrmBaseApplication>();
            application.CreateUserSession(_session, UpdateServerUserAlias);
            Services.Add((ISessionFactory)application);

            // Only an enterprise license replaces the session's IJobManager; otherwise the job
            // manager the session already supplies is read below.
            if (_session.Get<ILicenseService>().IsEnterpriseVersion)
            {
                var jobManagerEnterprise = new JobManagerEnterprise(_session) { SessionName = UpdateServerSessionId, ServiceName = HostingEnvironment.Current.Name };
                jobManagerEnterprise.Init(_session);
                _session.Set<IJobManager>(jobManagerEnterprise);
            }

            IJobManager jobManager = _session.Get<IJobManager>();

            jobManager.MaxNumberOfConcurentJobs = _maxConcurentJob;

            _processLauncher = _session.Get<IProcessLauncher>();

            // This is a virtual step: ExecutorPlugIn overrides it with an empty body.
            ScheduleJob(jobManager, jobsNode);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (_processLauncher != null)
            {
                _processLauncher.Dispose();
            }

            if (_session != null)
            {
                _session.Dispose();
            }
        }

        protected virtual void ScheduleJob(IJobManager jobManager, XmlNode jobsNode)
        {
            // Each child element named Job (with an empty namespace) is added to the schedule
            // together with the server session; other child elements are ignored.
            foreach (XPathNavigator navigator in jobsNode.CreateNavigator().SelectChildren("Job", String.Empty))
            {
                jobManager.Schedule.Add(_session, navigator);
            }
        }
    }
}
