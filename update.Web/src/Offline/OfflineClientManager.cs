/*
 * Runs offline client synchronization for the current web session. The constructor reads the
 * station number, credentials and configuration path from the session and settings, and later
 * calls turn that state into OfflineSynchronizer instances. StartSynchronize takes credentials
 * from the caller's options or from an encrypted login cookie, writes or clears that cookie as
 * asked, and then enqueues a SynchronizeJob on the job manager. The job runs the synchronizer's
 * phases in a fixed order and reports each task's status and an overall percentage through its
 * Progress event. Credentials given in options replace the manager's stored user name, password
 * and ticket, and every synchronizer shares one CookieContainer.
 */
namespace update.Web.Offline
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Web;
    using Crm.Contracts;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Annotations;
    using update.Lib.Contracts.Cryptography;
    using update.Lib.Contracts.Jobs;
    using update.Lib.Contracts.Services;
    using update.Lib.Cryptography;
    using update.Lib.Extensions;
    using update.Lib.Logging;
    using update.Lib.Settings;
    using update.Configuration;
    using Web.Contracts.Offline;
    using Task = update.Lib.Contracts.Jobs.Task;

    [Export(typeof(IOfflineClientManager), Scope = "update/Session/CrmBase/Logout")]
    internal class OfflineClientManager : IOfflineClientManager
    {
        /// <summary>
        /// Name of the cookie that holds the remembered login ticket. The same name is used to
        /// write the cookie, expire it and read it back.
        /// </summary>
        internal const String CookieKey = "offlineLoginCookie";

        /// <summary>
        /// One year, used both as the cookie's expiry and as the expiration of the ticket inside
        /// it. The ticket expiration is set on a cloned copy of the ticket settings.
        /// </summary>
        private static readonly TimeSpan _cookieExpirationDuration = TimeSpan.FromDays(365);

        private readonly IServiceLocator _services;

        /// <summary>
        /// Created lazily by the CookieContainer property and handed to each synchronizer, so
        /// cookies received during one call are sent again on the next.
        /// </summary>
        private CookieContainer _cookieContainer;

        protected IServiceLocator Services
        {
            get { return _services; }
        }

        public OfflineClientManager([NotNull] IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            _services = services;

            StationNumber = -1;

            Settings = OfflineClientSettings.Create();

            ICrmBaseSession session = services.Get<ICrmBaseSession>();

            // A positive TestingStationNumber from the offline settings overrides the
            // application's station number. Zero or a negative value falls through to the
            // session's value.
            if (Settings.TestingStationNumber > 0)
            {
                StationNumber = Settings.TestingStationNumber;
            }
            else
            {
                StationNumber = session.Application.StationNumber;
            }

            // Without single sign-in, a fresh ticket is created and decrypted at once to recover
            // the plain user name and password. With single sign-in only the user name is known,
            // taken from the alias when it is not empty, and Password and AuthenticationTicket
            // stay unset.
            if (!session.IsSingleSignIn)
            {
                AuthenticationTicket = session.CreateAuthenticationTicket();

                update.Lib.Contracts.ICredentials creds = session.DecryptAuthenticationTicket(AuthenticationTicket);

                Password = creds.Password;
                UserName = creds.UserName;
            }
            else
            {
                ICrmPrincipalBase userDetails = session.User;

                if (userDetails != null)
                {
                    UserName = !String.IsNullOrEmpty(userDetails.AliasUserName)
                                   ? userDetails.AliasUserName
                                   : userDetails.UserName;
                }
            }

            // When the XML storage path setting is present, it is stored as a full path resolved
            // by Path.GetFullPath. A null or empty value leaves the settings' own path in place.
            String configurationPath = Services.Get<ISettingsManager>().GetValueAs<String>(Services,
                                                                                            "update.configuration/XmlStoragePath");
            if (!String.IsNullOrEmpty(configurationPath))
            {
                Settings.ConfigurationPath = System.IO.Path.GetFullPath(configurationPath);
            }

            Log = update.Lib.Logging.Log.CreateFacilityLog(update.Web.LogFacilities.Offline, null);
        }

        public IFacilityLog Log { get; set; }

        public Int32 StationNumber { get; set; }

        public string UserName { get; private set; }

        public string Password { get; private set; }

        public string AuthenticationTicket { get; set; }

        public Boolean SendCustomCredentials { get; set; }

        /// <summary>
        /// Options that carry a user name control the cookie: RememberLogin writes it, otherwise it
        /// is expired. Options without a user name are replaced by the cookie's credentials. These
        /// can be null when no usable cookie exists, and the synchronizer then keeps the manager's
        /// current credentials.
        /// </summary>
        public IQueuedJob StartSynchronize(String externalJobKey, SynchronizeOptions options = null)
        {
            var jobMgr = Services.Get<IJobManager>();

            if (options != null && !String.IsNullOrEmpty(options.UserName))
            {
                SetOrResetLoginCookie(options);
            }
            else
            {
                options = GetCredentialsFromCookie();
            }

            // The synchronizer is built here, before queuing, so any credential change made by
            // CreateSynchronizer is already applied when the job is enqueued.
            return jobMgr.Enqueue(CreateSynchronizeJob(externalJobKey, options));
        }

        private void SetOrResetLoginCookie(SynchronizeOptions options)
        {
            if (options.RememberLogin)
            {
                SetAuthenticationCookie(options.UserName, options.Password);
            }
            else
            {
                ResetAuthenticationCookie();
            }
        }

        public IOfflineClientSettings Settings { get; private set; }

        public bool IsRunningOnClient
        {
            get
            {
                return Settings.ThisMachinesRole == MachineRole.Client;
            }
        }

        /// <summary>
        /// Reachability depends only on whether the login attempt throws; the returned error text
        /// is discarded. The empty options carry no user name, so the stored credentials stay
        /// unchanged.
        /// </summary>
        public bool IsServerReachable()
        {
            try
            {
                String lastError;
                CreateSynchronizer(new SynchronizeOptions()).TryLoginToServer(out lastError);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false when the server cannot be reached or any step throws. When no user name is
        /// supplied, the credentials fall back to the cookie, and cookie credentials then replace
        /// the manager's stored ones through CreateSynchronizer.
        /// </summary>
        public bool IsStationToReinitialize(SynchronizeOptions options)
        {
            bool result = false;

            try
            {
                if (IsServerReachable())
                {
                    if (options == null || String.IsNullOrEmpty(options.UserName))
                    {
                        options = GetCredentialsFromCookie();
                    }

                    CreateSynchronizer(options).TryGetReinitializeStationState(out result);
                }

            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Builds the offline client entry address from CommonClientUrl. The ticket is appended as
        /// the _AuthenticationTicket query parameter only when requested and the session is not
        /// single sign-in. It is escaped so that it stays a single query value.
        /// </summary>
        public String GetClientUrl(Boolean addCredentials)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(Settings.CommonClientUrl);
            sb.Append("/crm/offlineClient");

            ICrmBaseSession session = _services.Get<ICrmBaseSession>();

            if (!addCredentials || session.IsSingleSignIn)
            {
                return sb.ToString();
            }

            sb.Append("?");
            sb.Append("_AuthenticationTicket");
            sb.Append("=");
            sb.Append(
                Uri.EscapeDataString(AuthenticationTicket.ToString(CultureInfo.InvariantCulture)));

            return sb.ToString();
        }

        /// <summary>
        /// The getter never returns null while no null has been assigned, because a missing
        /// container is created on first access.
        /// </summary>
        public CookieContainer CookieContainer
        {
            get
            {
                if (_cookieContainer == null)
                {
                    _cookieContainer = new CookieContainer();
                }
                return _cookieContainer;
            }
            set
            {
                _cookieContainer = value;
            }
        }

        private JobDescription CreateSynchronizeJob(String externalJobKey, SynchronizeOptions options)
        {
            // The display name comes from a localized format string filled with the user name and
            // the station number.
            String jobName = string.Format(Texts.Current.TXT_net_offline_text_1, UserName, StationNumber);

            var synchronizer = CreateSynchronizer(options);

            return new InProcJobDescription
            {
                Job = new SynchronizeJob(synchronizer, jobName)
                {
                    Log = Log
                },
                ExternalKey = externalJobKey
            };
        }

        /// <summary>
        /// Options with a user name build a new ticket from the application's ticket settings. They
        /// replace UserName, Password and AuthenticationTicket on this manager and switch
        /// SendCustomCredentials on, which then stays on for every later synchronizer. Without such
        /// options the stored values are used as they are. The returned synchronizer gets the
        /// current values plus the shared cookie container and log.
        /// </summary>
        private OfflineSynchronizer CreateSynchronizer(SynchronizeOptions options)
        {
            ICrmBaseApplication app = Services.Get<ICrmBaseApplication>();

            if (options != null && !String.IsNullOrEmpty(options.UserName))
            {
                // new values (unremembered)
                var ticketBuilder = new AuthenticationTicketBuilder { Settings = app.Settings.AuthenticationTicketSettings };
                AuthenticationTicket = ticketBuilder.CreateTicket(options.UserName, options.Password);
                UserName = options.UserName;
                Password = options.Password;

                SendCustomCredentials = true;
            }

            return new OfflineSynchronizer(Services)
            {
                UserName = UserName,
                Password = Password,
                SendCustomCredentials = SendCustomCredentials,
                AuthenticationTicket = AuthenticationTicket,
                ClientSettings = Settings,
                ClientStationNumber = StationNumber,
                CookieContainer = CookieContainer,
                Log = Log
            };
        }

        /// <summary>
        /// Does nothing when there is no current HTTP request.
        /// </summary>
        private void SetAuthenticationCookie(String userName, String password)
        {
            HttpContext httpContext = HttpContext.Current;
            if (httpContext == null)
            {
                return;
            }

            // The settings are cloned so that extending the expiration to one year affects only
            // this cookie's ticket and not the application-wide ticket settings.
            ICryptographySettings cryptographySettings = (ICryptographySettings)_services.Get<ICrmBaseApplication>().Settings.AuthenticationTicketSettings.Clone();
            cryptographySettings.Expiration = _cookieExpirationDuration;

            var decryptedTicket = new AuthenticationTicketBuilder { Settings = cryptographySettings };
            
            DateTime expirationDate = DateTime.Now.Add(_cookieExpirationDuration);

            String ticket = decryptedTicket.CreateTicket(userName, password);

            // HttpOnly keeps the ticket out of reach of page scripts. Secure follows the current
            // request, so the cookie is still issued over plain HTTP.
            var cookie = new HttpCookie(CookieKey)
                         {
                             Expires = expirationDate,
                             Value = ticket,
                             HttpOnly = true,
                             Secure = httpContext.Request.IsSecureConnection
                         };

            // Removing any earlier cookie of this name first leaves only one in the response if
            // the method runs twice in the same request.
            httpContext.Response.Cookies.Remove(CookieKey);
            httpContext.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// Sends a cookie with the same name dated one day in the past, which makes the browser
        /// discard the stored one. Does nothing outside a request.
        /// </summary>
        private static void ResetAuthenticationCookie()
        {
            HttpContext httpContext = HttpContext.Current;
            if (httpContext == null)
            {
                return;
            }
            
            HttpCookie oldCookie = new HttpCookie(CookieKey) { Expires = DateTime.Now.AddDays(-1) };
            httpContext.Response.Cookies.Add(oldCookie);
        }

        
        /// <summary>
        /// Returns null outside a request, when the cookie is missing or empty, or when decryption
        /// yields null. Decryption uses the application's ticket settings, not the one-year clone
        /// used when the cookie was written.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        private SynchronizeOptions GetCredentialsFromCookie()
        {
            if (HttpContext.Current == null)
            {
                return null;
            }
            HttpCookie authCookie = HttpContext.Current.Request.Cookies.Get(CookieKey);

            if (authCookie == null || string.IsNullOrEmpty(authCookie.Value))
            {
                return null;
            }

            String ticket = authCookie.Value;

            ICrmBaseApplication app = _services.Get<ICrmBaseApplication>();
            var ticketBuilder = new AuthenticationTicketBuilder { Settings = app.Settings.AuthenticationTicketSettings };

            update.Lib.Contracts.ICredentials creds = ticketBuilder.DecryptTicket(ticket);

            var credentials = creds == null
                                  ? null
                                  : new SynchronizeOptions
                                    {
                                        UserName = creds.UserName,
                                        Password = creds.Password
                                    };
            return credentials;
        }

        /// <summary>
        /// Wraps one OfflineSynchronizer as a queued job. It keeps ten named tasks, one per
        /// synchronization phase, and all of them start as scheduled.
        /// </summary>
        private class SynchronizeJob : IJob
        {
            private readonly OfflineSynchronizer _synchronizer;

            private readonly IList<Task> _tasks;

            public SynchronizeJob(OfflineSynchronizer synchronizer, string jobName)
            {
                // The order of this list must match the order of the steps in Execute, because
                // ReportProgress addresses tasks by index.
                _tasks = new List<Task>{
                    new Task{Name= Texts.Current.TXT_net_offline_text_36,Status= TaskStatus.Scheduled},
                    new Task{Name= Texts.Current.TXT_net_offline_text_19,Status= TaskStatus.Scheduled},
                    new Task{Name= Texts.Current.TXT_net_offline_text_20,Status= TaskStatus.Scheduled},
                    new Task{Name= Texts.Current.TXT_net_offline_text_21,Status= TaskStatus.Scheduled},
                    new Task{Name= Texts.Current.TXT_net_offline_text_22,Status= TaskStatus.Scheduled},
                    new Task{Name= Texts.Current.TXT_net_offline_text_23,Status= TaskStatus.Scheduled},
                    new Task{Name= Texts.Current.TXT_net_offline_text_24,Status= TaskStatus.Scheduled},
                    new Task{Name= Texts.Current.TXT_net_offline_text_25,Status=TaskStatus.Scheduled},
                    new Task{Name= Texts.Current.TXT_net_offline_text_26,Status = TaskStatus.Scheduled},
                    new Task{Name= Texts.Current.TXT_net_offline_text_27,Status= TaskStatus.Scheduled}
                };

                Name = "Offline Synchronization";

                if (synchronizer == null)
                {
                    throw new ArgumentNullException("synchronizer");
                }

                // The job's final name is the one passed in by the caller.
                _synchronizer = synchronizer;

                Name = jobName;
            }

            public IFacilityLog Log { get; set; }

            public event EventHandler<ProgressEventArgs> Progress;

            public string Name { get; set; }

            public object Execute()
            {
                try
                {
                    Log.Info("Starting SYNCHRONISATION with server.");

                    // Starts at -2 so the first report passes -1: no task is finished yet and task
                    // 0 becomes running. Each later report finishes the task of the step just run
                    // and starts the next one; the last call passes 9 and finishes the tenth task.
                    var currentStep = -2;

                    ReportProgress(++currentStep);

                    OfflineSynchronizer.AssertClientReadyForSync();
                    
                    ReportProgress(++currentStep);

                    _synchronizer.RequestTryAuthenticateOnServer();

                    ReportProgress(++currentStep);

                    _synchronizer.CheckVersionAgainstServerVersion();
                    
                    ReportProgress(++currentStep);

                    _synchronizer.RequestCommunicationExecuteOnServer(CommunicationDirection.Exports);

                    ReportProgress(++currentStep);

                    _synchronizer.CommunicationDownloadFiles();
                    
                    ReportProgress(++currentStep);

                    _synchronizer.ExecuteLocalCommunication();

                    ReportProgress(++currentStep);

                    _synchronizer.CommunicationUploadFiles();

                    ReportProgress(++currentStep);

                    _synchronizer.RequestCommunicationExecuteOnServer(CommunicationDirection.Imports);

                    ReportProgress(++currentStep);

                    _synchronizer.ConfigurationDownloadFiles();

                    ReportProgress(++currentStep);

                    _synchronizer.ReloadConfiguration();

                    ReportProgress(++currentStep);
                    
                    Log.Info("The system has been SYNCHRONISED.");
				}
				catch (Exception ex)
				{
					// Failure is reported first, so the running task is marked failed before any
					// rethrow.
					ReportFailure();

                    // Corrupting-state exceptions are rethrown at once, without trying to upload
                    // the log.
                    if (ex.IsCorruptingState())
                    {
                        throw;
                    }

                    // Log upload is best effort. Ordinary upload errors are swallowed so that the
                    // original exception reaches the caller.
                    try
                    {
                        _synchronizer.UploadLogFile();
                    }
                    catch (Exception uploadException)
                    {
                        if (uploadException.IsCorruptingState())
                        {
                            throw;
                        }
                        // ignore log file upload exception, and throw priori exception
                    }
                    // Rethrows the original exception with its stack trace kept.
                    throw;
                }

                // Success yields no result value.
                return null;
            }

            /// <summary>
            /// Maps a completed step index to a percentage using integer math. With 10 tasks each
            /// step is worth 95/10 = 9 points, so -1 gives 100 - 9*10 = 10, step 4 gives 100 - 9*5
            /// = 55, and step 9 gives 100. When there are no subscribers, task statuses are not
            /// updated either.
            /// </summary>
            private void ReportProgress(Int32 completedStep)
            {
                if (Progress == null)
                {
                    return;
                }

                var remainingSteps = _tasks.Count - (completedStep + 1);
                var progressPerStep = 95/_tasks.Count;
                var progress = 100 - progressPerStep*remainingSteps;

                if (completedStep >= 0)
                {
                    _tasks[completedStep].Status = TaskStatus.Finished;
                }
                
                // At the last index there is no following task to mark as running.
                if (completedStep < _tasks.Count-1)
                {
                    _tasks[completedStep + 1].Status = TaskStatus.Running;
                }

                // The live task list is passed, so subscribers holding it see later status changes
                // on the same objects.
                Progress(this, new ProgressEventArgs 
                { 
                    PercentComplete = progress, 
                    Tasks = _tasks
                });                
            }

            /// <summary>
            /// Marks the first running task as failed and reports 100 percent. Nothing is sent when
            /// there are no subscribers or when no task is running.
            /// </summary>
            private void ReportFailure()
            {
                if (Progress == null)
                {
                    return;
                }

                var task = _tasks.FirstOrDefault(t => t.Status == TaskStatus.Running);

                if (task == null)
                {
                    return;
                }

                task.Status = TaskStatus.Failed;

                Progress(this, new ProgressEventArgs 
                { 
                    PercentComplete = 100, 
                    Tasks = _tasks
                });                
            }
        }
    }
}
