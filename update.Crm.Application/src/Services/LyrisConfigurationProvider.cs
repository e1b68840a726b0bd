/*
 * Reads the Lyris settings from the session's configuration each time a property is read, so
 * nothing is cached and a changed parameter shows at the next read. Each string property hands its
 * parameter name to Value, which passes null as the default value. Enabled reads a boolean with
 * false as its default. The demographic options language falls back to the session's language when
 * its parameter is empty.
 */
using System;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using IConfiguration = update.Configuration.Contracts.IConfiguration;

namespace update.Crm.Services
{
    /// <summary>
    /// Session-scoped view of the Lyris integration's web configuration parameters (Lyris.*) of the session's
    /// configuration; each property reads its parameter when it is asked for.
    /// </summary>
    [Export(typeof(ILyrisConfigurationProvider), Scope = "update/Session/CrmBase")]
    internal sealed class LyrisConfigurationProvider : ILyrisConfigurationProvider, IInitAndDisposableService
    {
        /// <summary>
        /// This is set by Init and cleared by Dispose. Every property reads through it, so no
        /// property can be read before Init or after Dispose.
        /// </summary>
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            if (_services != null)
            {
                throw new InvalidOperationException("The service has already been initialized.");
            }

            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        public string Host { get { return Value("Lyris.Host"); } }

        public string SiteId { get { return Value("Lyris.SiteID"); } }

        public string APIPassword { get { return Value("Lyris.APIPassword"); } }

        /// <summary>
        /// The default is false, so the integration counts as disabled until Lyris.Enabled is set.
        /// </summary>
        public bool Enabled { get { return Configuration.GetWebConfigValue("Lyris.Enabled", false); } }

        /// <summary>The language named by Lyris.DemographicOptionsLanguage (e.g. "English"), else the session's language.</summary>
        public LanguageUid EnumeratedValuesLanguage
        {
            get
            {
                // A null or empty value selects the language of the ICrmBaseSession.
                string language = Value("Lyris.DemographicOptionsLanguage");
                // Any other value goes to LanguageUid.Parse with no fallback, so it must be a
                // value Parse accepts.
                return String.IsNullOrEmpty(language) ? _services.Get<ICrmBaseSession>().Language : LanguageUid.Parse(language);
            }
        }

        public string MessageUrlTemplate { get { return Value("Lyris.MessageUrlTemplate"); } }

        public string MailingListUrlTemplate { get { return Value("Lyris.MailingListUrlTemplate"); } }

        public string SegmentUrlTemplate { get { return Value("Lyris.SegmentUrlTemplate"); } }

        public string ActivityExecutionIdDemographicId { get { return Value("Lyris.ActivityExecutionIdDemographicId"); } }

        public string SuggestedMailingListNamePrefix { get { return Value("Lyris.SuggestedMailingListNamePrefix"); } }

        public string SyncMiddlewareUri { get { return Value("Lyris.SyncMiddlewareUri"); } }

        public string SyncMiddlewareUsername { get { return Value("Lyris.SyncMiddlewareUsername"); } }

        public string SyncMiddlewarePassword { get { return Value("Lyris.SyncMiddlewarePassword"); } }

        public string TriggerOnLyrisContactBounced { get { return Value("Lyris.TriggerOnLyrisContactBounced"); } }

        public string TriggerOnLyrisContactUnsubscribed { get { return Value("Lyris.TriggerOnLyrisContactUnsubscribed"); } }

        public string TriggerOnLyrisMessageDeleted { get { return Value("Lyris.TriggerOnLyrisMessageDeleted"); } }

        public string DoubleOptinMapping { get { return Value("Lyris.DoubleOptinMapping"); } }

        public string SegmentGeneratedNotificationEmail { get { return Value("Lyris.SegmentGeneratedNotificationEmail"); } }

        /// <summary>
        /// The configuration is fetched through the configuration session on every read, so each
        /// property sees the configuration current at that moment.
        /// </summary>
        private IConfiguration Configuration
        {
            get { return _services.Get<IConfigurationSession>().Configuration; }
        }

        /// <summary>
        /// The shared lookup for all string parameters, passing null as the default value.
        /// </summary>
        private string Value(string name)
        {
            return Configuration.GetWebConfigValue(name, null);
        }
    }
}
