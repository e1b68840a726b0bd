/*
 * Connects to an ActiveMQ broker whose address and credentials come from configuration, opens one
 * session, and attaches a consumer to each named queue so every arriving message is handed to the
 * injected events consumer. Start must run first, because it creates the connection and session
 * that the queue consumers are built on. Errors while a message is handled are logged as warnings
 * and not rethrown. Dispose releases everything in reverse order of creation, and calls after the
 * first do nothing.
 */
using System;
using System.Collections.Generic;
using Apache.NMS;
using Apache.NMS.ActiveMQ.Commands;
using ISession = Apache.NMS.ISession;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Services;

namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Services
{
    [Export(typeof(ILyrisEventsListener), Scope = "update/Application/CrmBase")]
    public class LyrisActiveMQEventsListener : ILyrisEventsListener, IDisposable
    {
        private readonly IServiceLocator _services;
        private readonly ILyrisEventsConsumer _consumer;
        private bool _isDisposed;
        private ISession _session;
        private IConnection _connection;
        /// <summary>
        /// Every consumer created by CreateQueueConsumer is kept here so Dispose can release it,
        /// and the list grows by one per queue passed to Start.
        /// </summary>
        private readonly List<IMessageConsumer> _messageConsumers = new List<IMessageConsumer>();

        public LyrisActiveMQEventsListener(IServiceLocator services)
        {
            _services = services;
            // The events consumer is resolved once, here, and reused for every message; the other
            // services are looked up only when needed.
            _consumer = services.Get<ILyrisEventsConsumer>();
        }

        public void Start(IConnectionFactory connectionFactory, IEnumerable<string> queues)
        {
            if (connectionFactory == null) throw new ArgumentNullException(nameof(connectionFactory));

            var configProvider = _services.Get<ILyrisEventsConsumerConfigurationProvider>();
            var logger = _services.Get<ILyrisLogger>();
            var lyrisSyncMiddlewareUrl = configProvider.SyncMiddlewareUri;
            var username = configProvider.SyncMiddlewareUsername;
            var password = configProvider.SyncMiddlewarePassword;

            logger.Debug($"Lyris Active MQ Events Listener is attempting to start listening at: {lyrisSyncMiddlewareUrl}.");
            // The address from configuration replaces whatever broker address the passed factory
            // had, and a malformed URI string makes the Uri constructor throw before any
            // connection is opened.
            connectionFactory.BrokerUri = new Uri(lyrisSyncMiddlewareUrl);
            _connection = connectionFactory.CreateConnection(username, password);
            // The connection is started before the session is created, and all queue consumers
            // share that single session.
            _connection.Start();
            _session = _connection.CreateSession();
            logger.Debug($"Lyris Active MQ Events Listener started listening at: {lyrisSyncMiddlewareUrl}.");
            logger.Debug($"Lyris Active MQ Events Listener started initializing consumers...");
            // This must come after the session is created, since each queue consumer is created
            // from _session.
            InitializeConsumers(queues);
            logger.Debug($"Lyris Active MQ Events consumers initialization finished. {_messageConsumers.Count} consumers were initialized.");
        }
        
        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }
            // Consumers go before the session and the session before the connection, which
            // reverses the order Start built them; the null checks allow Dispose to be called
            // before Start.
            _messageConsumers.ForEach(consumer => consumer.Dispose());
            _session?.Dispose();
            _connection?.Dispose();
            _isDisposed = true;
        }

        private void InitializeConsumers(IEnumerable<string> queues)
        {
            var logger = _services.Get<ILyrisLogger>();

            foreach (var queue in queues)
            {
                logger.Debug($"Creating listener for queue: {queue}");
                // Each listener goes through ConsumeMessage, so an exception thrown while
                // consuming is logged instead of reaching the NMS dispatch code.
                CreateQueueConsumer(queue, ConsumeMessage);
                logger.Debug($"Listener for queue: {queue} created");
            }
        }

        private void CreateQueueConsumer(string queueName, Action<IMessage> onMessageReceived)
        {
            var coreQueue = new ActiveMQQueue(queueName);
            var consumer = _session.CreateConsumer(coreQueue);
            // Handlers subscribe to the Listener event, so NMS pushes messages to them and nothing
            // polls the queues.
            consumer.Listener += onMessageReceived.Invoke;
            _messageConsumers.Add(consumer);
        }

        private void ConsumeMessage(IMessage message)
        {
            try
            {
                _consumer.Consume(message);
            }
            catch (Exception exception)
            {
                _services
                    .Get<ILyrisLogger>()
                    .Warning("Unexpected error during consuming of Lyris Sync Middleware Active MQ message",
                        exception);
                return;
            }
        }
    }
}
