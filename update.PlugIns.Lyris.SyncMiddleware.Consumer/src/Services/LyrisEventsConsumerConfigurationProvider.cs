/*
 * Supplies Lyris and sync-middleware settings to the events consumer by forwarding every property
 * read to an ILyrisConfigurationProvider resolved inside a server user session. Each getter passes
 * a selector lambda to GetValue. GetValue runs that selector through
 * ServerUserSessionHelper.ExecuteForUserSession, using the stored service locator. Nothing is
 * cached, so every read resolves the provider again and reads the live value.
 */
using System;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Services;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Services
{
    /// <summary>
    /// Exported only under the consumer-specific interface, even though the class also implements
    /// ILyrisConfigurationProvider by forwarding to that interface's session-resolved
    /// implementation.
    /// </summary>
    [Export(typeof(ILyrisEventsConsumerConfigurationProvider), Scope = "update/Application/CrmBase")]
    public class LyrisEventsConsumerConfigurationProvider
        : ILyrisEventsConsumerConfigurationProvider, ILyrisConfigurationProvider
    {
        /// <summary>
        /// The only state the class keeps; it is handed to the session helper on every property
        /// read.
        /// </summary>
        readonly IServiceLocator _services;

        public LyrisEventsConsumerConfigurationProvider(IServiceLocator services)
        {
            _services = services;
        }

        /// <summary>
        /// Each getter follows the same pattern: a selector picks the same-named member of the
        /// session's provider, and GetValue returns that member's value unchanged.
        /// </summary>
        public string Host
        {
            get { return GetValue(configurationProvider => configurationProvider.Host); }
        }
        public string SiteId
        {
            get { return GetValue(configurationProvider => configurationProvider.SiteId); }
        }
        public string APIPassword
        {
            get { return GetValue(configurationProvider => configurationProvider.APIPassword); }
        }
        /// <summary>
        /// Goes through the same generic GetValue as the string settings, with T inferred as bool.
        /// </summary>
        public bool Enabled
        {
            get { return GetValue(configurationProvider => configurationProvider.Enabled); }
        }

        public LanguageUid EnumeratedValuesLanguage
        {
            get { return GetValue(configurationProvider => configurationProvider.EnumeratedValuesLanguage); }
        }
        public string MessageUrlTemplate
        {
            get { return GetValue(configurationProvider => configurationProvider.MessageUrlTemplate); }
        }
        public string MailingListUrlTemplate
        {
            get
            {
                return GetValue(configurationProvider => configurationProvider.MailingListUrlTemplate);
            }
        }
        public string SegmentUrlTemplate
        {
            get
            {
                return GetValue(configurationProvider => configurationProvider.SegmentUrlTemplate);
            }
        }
        public string ActivityExecutionIdDemographicId
        {
            get { return GetValue(configurationProvider => configurationProvider.ActivityExecutionIdDemographicId); }
        }
        public string SuggestedMailingListNamePrefix
        {
            get
            {
                return GetValue(configurationProvider => configurationProvider.SuggestedMailingListNamePrefix);
            }
        }

        public string SyncMiddlewareUri
        {
            get { return GetValue(configurationProvider => configurationProvider.SyncMiddlewareUri); }
        }
        public string SyncMiddlewareUsername
        {
            get { return GetValue(configurationProvider => configurationProvider.SyncMiddlewareUsername); }
        }
        /// <summary>
        /// Credentials are passed through exactly as the session's provider returns them, with no
        /// transformation here.
        /// </summary>
        public string SyncMiddlewarePassword
        {
            get { return GetValue(configurationProvider => configurationProvider.SyncMiddlewarePassword); }
        }

        public string TriggerOnLyrisContactBounced
        {
            get { return GetValue(configurationProvider => configurationProvider.TriggerOnLyrisContactBounced); }
        }
        public string TriggerOnLyrisContactUnsubscribed
        {
            get { return GetValue(configurationProvider => configurationProvider.TriggerOnLyrisContactUnsubscribed); }
        }
        public string TriggerOnLyrisMessageDeleted
        {
            get { return GetValue(configurationProvider => configurationProvider.TriggerOnLyrisMessageDeleted); }
        }
        public string DoubleOptinMapping
        {
            get { return GetValue(configurationProvider => configurationProvider.DoubleOptinMapping); }
        }
        public string SegmentGeneratedNotificationEmail
        {
            get { return GetValue(configurationProvider => configurationProvider.SegmentGeneratedNotificationEmail); }
        }

        /// <summary>
        /// Generic so that string, bool and LanguageUid settings share one path. The selector runs
        /// inside the session callback, and the value it returns becomes the helper's return value.
        /// </summary>
        T GetValue<T>(Func<ILyrisConfigurationProvider, T> getValue)
        {
            return ServerUserSessionHelper.ExecuteForUserSession(_services, session =>
            {
                // Resolved from the session's own services rather than from _services, so the
                // provider comes from the user session the helper supplies.
                var configurationProvider = session.Services.Get<ILyrisConfigurationProvider>();
                return getValue(configurationProvider);
            });
        }
    }
}
