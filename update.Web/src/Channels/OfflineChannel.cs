namespace update.Web.Channels
{
    using System.CodeDom.Compiler;
    using update.Web.Base;
    using update.Web.Base.Contracts.Channels;
    using update.Lib.Extensions;
    using update.Lib.Contracts.Jobs;
    using update.Server.Web.Extensions;
    using update.Web.Contracts.Offline;
    using update.Web.Offline;
    using update.Web.Extensions;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Channel between the offline client and the service application.
    /// </summary>
    [Channel]
    public class OfflineChannel : Channel
    {
        /// <summary>
        /// Get contacts job (if any).
        /// </summary>
        /// <param name="writer">The <see cref="IChannelWriter"/>.</param>
        [ChannelMethod]
        public void GetJob(IChannelWriter writer)
        {
            var manager = Services.Get<IJobManager>();
            var job = manager.FindJobByExternalKey(OfflineTools.SynchronizationJobKey());
            if (job == null)
            {
                return;
            }

            job.Feed(writer, Services);
        }

        /// <summary>
        /// Start an asynchronous operation to get contacts for the subject according the current configuration.  Also send tasks created off-line.
        /// </summary>
        /// <param name="writer">The <see cref="IChannelWriter"/>.</param>
        /// <param name="options"><see cref="StartJobOptions"/>.</param>
        [ChannelMethod]
        public void StartJob(IChannelWriter writer, StartJobOptions options)
        {
            var source = Services.Create<IOfflineClientManager>();
            var key = OfflineTools.SynchronizationJobKey();
            var job = source.StartSynchronize(key, new SynchronizeOptions
            {
                UserName = options != null ? options.Username : null,
                Password = options != null ? options.Password : null,
                RememberLogin = options != null && options.RememberLogin,
            });

            if (job == null)
            {
                return;
            }

            job.Feed(writer, Services);
        }

        /// <summary>
        /// Returns contact synchronization settings.
        /// </summary>
        /// <param name="writer">The <see cref="IChannelWriter"/>.</param>
        [ChannelMethod]
        public void GetSettings(IChannelWriter writer)
        {
            var client = Services.Create<IOfflineClientManager>();
            client.Settings.Feed(writer);
        }

        /// <summary>
        /// Returns true if the server is reachable.
        /// </summary>
        /// <returns>True if the server is reachable, false otherwise.</returns>
        [ChannelMethod]
        public bool IsServerReachable()
        {
            var manager = Services.Create<IOfflineClientManager>();
            return manager.IsServerReachable();
        }

        /// <summary>
        /// If the Offline configuration has been changed or if number of users using the system has been increased requires the station to be re-initialized.
        /// </summary>
        /// <param name="options">The <see cref="OfflineCredentials"/>.</param>
        /// <returns>True, if the application should reinitialize. False, otherwise.</returns>
        [ChannelMethod]
        public bool IsStationToReinitialize(OfflineCredentials options)
        {
            SynchronizeOptions synchronizeOptions = null;
            if (options != null && !string.IsNullOrEmpty(options.Username))
            {
                synchronizeOptions = new SynchronizeOptions
                {
                    UserName = options.Username,
                    Password = options.Password,
                };
            }
            var manager = Services.Create<IOfflineClientManager>();
            return manager.IsStationToReinitialize(synchronizeOptions);
        }

        /// <summary>
        /// Gets the client URL.
        /// </summary>
        /// <returns>The <see cref="string"/>.</returns>
        [ChannelMethod]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "I can't think of a better name not starting with 'Get...'?")]
        public string GetClientUrl()
        {
            var manager = Services.Create<IOfflineClientManager>();
            return manager.GetClientUrl(false);
        }

        /// <summary>
        /// Credentials to connect to the offline server.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class OfflineCredentials
        {
            /// <summary>
            /// User name to connect to offline site with
            /// </summary>
            public string Username { get; set; }

            /// <summary>
            /// Password for the offline site for the user
            /// </summary>
            public string Password { get; set; }
        }

        /// <summary>
        /// Options used by <see cref="StartJob"/>.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public sealed class StartJobOptions : OfflineCredentials
        {
            /// <summary>
            /// true to remember password for future connection, false otherwise
            /// </summary>
            public bool RememberLogin { get; set; }
        }
    }
}
