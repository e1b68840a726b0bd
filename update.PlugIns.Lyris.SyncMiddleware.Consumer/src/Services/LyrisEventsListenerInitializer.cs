/*
 * Starts the Lyris events listener on a given connection factory, but only when Lyris integration
 * is enabled, a Sync Middleware URI is set, and the server XML settings name at least one queue to
 * consume. Initialize checks these conditions in that order and returns at the first that fails,
 * logging why. Only then does it resolve the listener from the service locator, keep it in
 * _listener and start it on the queue names. Any exception during this is logged as a warning and
 * not rethrown. Dispose releases the listener only if one was resolved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using update.Crm.Contracts.Services;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Extensions;
using Apache.NMS;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Services;

namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Services
{
    /// <summary>
    /// Represents default implementation of <see cref="ILyrisEventsListenerInitializer"/>
    /// </summary>
    [Export(typeof(ILyrisEventsListenerInitializer), Scope = "update/Application/CrmBase")]
    internal class LyrisEventsListenerInitializer : ILyrisEventsListenerInitializer, IDisposable
    {
        [NotNull]
        private readonly IServiceLocator _services;

        /// <summary>
        /// Initializes a new instance of <see cref="LyrisEventsListenerInitializer" /> class.
        /// </summary>
        /// <param name="services">Service locator.</param>
        public LyrisEventsListenerInitializer([NotNull] IServiceLocator services)
        {
            _services = services;
        }

        /// <summary>
        /// Initializes and registers instance of <see cref="ILyrisEventsListener" /> to be 
        /// used to receive Lyris messages from consumer queues.
        /// </summary>
        /// <param name="connectionFactory">an instance of <see cref="IConnectionFactory"/> to be used to create connection to a queue.</param>
        public void Initialize(IConnectionFactory connectionFactory)
        {
            var logger = _services.Get<ILyrisLogger>();

            // The configuration lookups sit inside the try too, so a failing service resolution is
            // logged rather than thrown to the caller.
            try
            {
                var configurationProvider = _services
                    .Get<ILyrisEventsConsumerConfigurationProvider>();

                if (!configurationProvider.Enabled)
                {
                    logger.Debug("Lyris Events Listener has not been started because Lyris integration is not enabled in Web configuration parameters");
                    return;
                }

                if (string.IsNullOrEmpty(configurationProvider.SyncMiddlewareUri))
                {
                    logger.Warning("Lyris Events Listener has not been started because not a valid Sync Middleware Uri has been specified.");
                    return;
                }

                // Null means the settings provider, the section or any consume element is missing;
                // an empty list means every consume element had empty text.
                var consumedQueueNames = GetConsumedQueueNamesFromSettings();
                if (consumedQueueNames == null || !consumedQueueNames.Any())
                {
                    logger.Debug("Lyris Events Listener has not been started because there are no Lyris queues in update.Server configuration parameters");
                    return;
                }

                // The listener is stored before Start is called, so if Start throws, Dispose still
                // disposes it.
                _listener = _services.Get<ILyrisEventsListener>();

                logger.Debug("Lyris is enabled in Web configuration parameters. Proceeding with Lyris Events Listener start...");

                _listener.Start(connectionFactory, consumedQueueNames);

                logger.Debug("Lyris Events Listener has been started.");
            }
            catch (Exception e)
            {
                logger.Warning("Lyris Events Listener has not been started because of error occurred during Lyris events listener start.", e);
            }
        }
        
        [CanBeNull]
        private List<string> GetConsumedQueueNamesFromSettings()
        {
            var xmlSettingsProvider = _services.Get<IXmlSettingsProvider>();
            if (xmlSettingsProvider == null)
            {
                return null;
            }

            var lyrisConfigurationSection = xmlSettingsProvider.GetSection("update.PlugIns.Lyris.SyncMiddleware.Consumer");
            if (lyrisConfigurationSection == null)
            {
                return null;
            }

            // XPath relative to the section node: selects its direct child elements named consume.
            var consumedQueueNameNodes = lyrisConfigurationSection.SelectNodes("consume");
            if (consumedQueueNameNodes == null || consumedQueueNameNodes.Count == 0)
            {
                return null;
            }

            // Drops empty texts and duplicates using the default case-sensitive string comparison,
            // keeping first-seen order; for example A, empty, A, a gives A, a. Whitespace-only
            // text is not empty and is kept.
            var result = consumedQueueNameNodes
                .Cast<XmlElement>()
                .Where(child => !string.IsNullOrEmpty(child.InnerText))
                .Select(child => child.InnerText)
                .Distinct()
                .ToList();

            return result;
        }

        private ILyrisEventsListener _listener;

        /// <summary>
        /// Releases all resources.
        /// </summary>
        public void Dispose()
        {
            // Null when Initialize returned before resolving the listener, so disposing then does
            // nothing.
            _listener?.Dispose();
        }
    }
}
