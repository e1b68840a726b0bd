using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Contracts;

// NOTE: If you change the name of the 'Channel' class, please also revise 'ChannelService' because there the term 'Channel' is hard-coded
namespace update.Web.Channels
{
    /// <summary>
    /// Provides basic functionality for all client channels.
    /// </summary>
    /// <remarks>
    /// Every channel method that is invoked from a client application is a fresh instance of a channel.
    /// Each channel gets injected the dependent services that it requires. Therefore, each channel has access
    /// to each service through its 'Services' property.
    /// </remarks>
    public abstract class Channel : Base.Channels.ChannelBase, IChannelPostInvoke
    {
        /// <summary>
        /// Each field caches the service the matching property resolves, so a channel instance asks
        /// the service locator at most once per property; a null result is not cached and is
        /// requested again on the next access.
        /// </summary>
        private IConfiguration _config;
        private IConfigurationSession _configSession;
        private ICrmSession _crmSession;
        private ICrmBaseSession _crmBaseSession;
        private IWebSession _webSession;

        /// <summary>
        /// Gets the session of the Configuration application.
        /// </summary>
        /// <value>The Configuration session.</value>
        [NotNull]
        public IConfigurationSession ConfigurationSession
        {
            // The null-coalescing assignment resolves the session on first access only and reuses
            // the same instance for the rest of this call.
            get { return _configSession ?? (_configSession = Services.Get<IConfigurationSession>()); }
        }

        /// <summary>
        /// Gets the session of the crm application.
        /// </summary>
        /// <value>The crm session.</value>
        [NotNull]
        public ICrmSession CrmSession
        {
            get { return _crmSession ?? (_crmSession = Services.Get<ICrmSession>()); }
        }

        /// <summary>
        /// Gets the session of the crm base application.
        /// </summary>
        /// <value>The crm base session.</value>
        [NotNull]
        public ICrmBaseSession CrmBaseSession
        {
            get { return _crmBaseSession ?? (_crmBaseSession = Services.Get<ICrmBaseSession>()); }
        }

        /// <summary>
        /// Gets the session of the web application.
        /// </summary>
        /// <value>The web session.</value>
        [NotNull]
        public IWebSession Session
        {
            get { return _webSession ?? (_webSession = Services.Get<IWebSession>()); }
        }

        /// <summary>
        /// Gets the Configuration of the Configuration application.
        /// </summary>
        /// <value>
        /// The Configuration of the Configuration application.
        /// </value>
        /// <seealso cref="update.Configuration.Contracts.IConfigurationSession.Configuration"/>
        public IConfiguration Configuration
        {
            // Reading this property resolves the configuration session first, so it fails in the
            // same way that ConfigurationSession does.
            get { return _config ?? (_config = ConfigurationSession.Configuration); }
        }

        #region IChannelPostInvoke Members

        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This is for internal purposes only. Derived classes should not be able to access this method.")]
        void IChannelPostInvoke.PostInvoke(MethodInfo method, System.Collections.Generic.IDictionary<string, object> parameters)
        {
            // This runs after every channel method, so any messages queued on the web session
            // during the call go back to the client in the same response.
            var messages = Session.ReadNewMessages();
            if (messages != null)
            {
                foreach (var message in messages)
                {
                    // Every queued message is sent with the "Administrative" target, whatever kind
                    // of message it is.
                    Messages.Write(new ChannelMessage {Target = "Administrative", Text = message});
                }
            }
        }

        #endregion
    }
}
