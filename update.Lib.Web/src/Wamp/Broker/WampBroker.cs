/*
 * Broker side of WAMP publish/subscribe. OnMessage routes incoming publish, subscribe, unsubscribe
 * and error messages to handlers, which deserialize them, change or read the subscriptions and
 * reply on the same connection. WampSubscriptions holds two maps that must stay in step: topic to
 * its subscription ids, and subscription id to its topic and session. Publish looks up a topic's
 * subscriptions and sends an event to each selected subscriber's connection. Topics are added by
 * AddTopic or implicitly by a subscribe, and publishing to a topic that was never added throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using update.Lib.Contracts.Annotations;
using update.Lib.Logging;
using update.Lib.Web.Wamp.Messages;

namespace update.Lib.Web.Wamp.Broker
{
    #region WampBroker Class

    public sealed class WampBroker : IWampMessageHandler
    {
        #region Private Static Fields

        // ReSharper disable once InconsistentNaming
        private static readonly ISet<MessageType> _messageTypes
            = new SortedSet<MessageType>
              {
                  MessageType.Publish,
                  MessageType.Published,
                  MessageType.Subscribe,
                  MessageType.Subscribed,
                  MessageType.Unsubscribe,
                  MessageType.Unsubscribed,
              };

        #endregion

        #region Private Fields

        private readonly IWampServer _server;
        private readonly IWampMessageSerializer _serializer;
        private readonly WampSubscriptions _subscriptions;

        private readonly IFacilityLogWithIsLogged _log;

        #endregion

        #region Constructors

        // ReSharper disable once InconsistentNaming
        public WampBroker(IWampServer server, IWampMessageSerializer serializer)
        {
            _server = server;
            _serializer = serializer;
            this._subscriptions = new WampSubscriptions();

            this._log = Log.CreateFacilityLog(LogFacilities.Wamp);
        }

        #endregion

        #region IWampMessageHandler Members

        public ISet<MessageType> MessageTypes
        {
            get { return _messageTypes; }
        }

        public void OnMessage(IWampConnection connection, MessageType messageType, string rawMessage)
        {
            switch (messageType)
            {
                case MessageType.Publish:
                    OnPublish(connection, rawMessage);
                    break;

                case MessageType.Subscribe:
                    OnSubscribe(connection, rawMessage);
                    break;

                case MessageType.Unsubscribe:
                    OnUnsubscribe(connection, rawMessage);
                    break;

                case MessageType.Error:
                    OnError(connection, rawMessage);
                    break;

                default:
                    throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Message type '{0}' is not supported by this WAMP broker.", messageType));
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Throws if the topic is already known, since WampSubscriptions.AddTopic uses
        /// Dictionary.Add.
        /// </summary>
        public void AddTopic(string topicUri)
        {
            this._subscriptions.AddTopic(topicUri);
        }

        /// <summary>
        /// Removing a topic also drops all its subscriptions; an unknown topic is ignored.
        /// </summary>
        public void RemoveTopic(string topicUri)
        {
            this._subscriptions.RemoveTopic(topicUri);
        }

        /// <summary>
        /// Publishes on behalf of the server: WampId.Invalid is passed as the sender, which also
        /// picks the log line without a sender.
        /// </summary>
        public WampId Publish(PublishMessage message)
        {
            return Publish(message, WampId.Invalid);
        }

        public WampId Publish(PublishMessage message, WampId sender)
        {
            // Publishing requires the topic to exist; unlike subscribing, it never creates one.
            if (!this._subscriptions.ContainsTopic(message.Topic))
            {
                throw new WampException(string.Format(CultureInfo.InvariantCulture, "Cannot publish an event for unknown topic '{0}'", message.Topic));
            }

            if (sender.IsValid)
            {
                this._log.Debug("Publish({0}) [{1}]", message.Topic, sender);
            }
            else
            {
                this._log.Debug("Publish({0})", message.Topic);
            }

            var subscriptions = this._subscriptions.GetSubscriptions(message.Topic);
            // One publication id is made per call, shared by every event sent and returned to the
            // caller.
            var publicationId = WampIdFactory.CreateGlobalId();
            // Missing options mean no Eligible or Exclude filter.
            var options = message.Options ?? new PublishOptions();

            // A session subscribed to the topic several times gets one event per subscription,
            // each with its own subscription id.
            foreach (var subscription in subscriptions)
            {
                var subscriber = subscription.Value;

                // Subscribers are skipped in this order: the sender itself, then sessions not in
                // Eligible when it is set, then sessions in Exclude. For subscribers S1, S2 and S3
                // with sender S1 and Exclude {S3}, only S2 gets the event.
                if (subscriber == sender)
                    continue;

                if (options.Eligible != null && !options.Eligible.Contains(subscriber))
                    continue;

                if (options.Exclude != null && options.Exclude.Contains(subscriber))
                    continue;

                // Subscription is the receiver's own subscription id, as returned in its
                // Subscribed reply, so each subscriber can match the event to its subscription.
                var evt = new EventMessage
                {
                    Subscription = subscription.Key,
                    Publication = publicationId,
                    Details = null,
                    Arguments = message.Arguments,
                    ArgumentsKw = message.ArgumentsKw
                };

                var connection = this._server.GetConnection(subscriber);
                connection.Send(evt);
            }

            return publicationId;
        }
        #endregion

        /// <summary>
        /// Drops every subscription the session holds, across all topics.
        /// </summary>
        internal void RemoveSession(WampId session)
        {
            this._subscriptions.RemoveSession(session);
        }

        internal WampId AddSubscription(string topic, WampId session)
        {
            // Subscribing to an unknown topic creates it, so the AddSubscription call below finds
            // the topic and does not return WampId.Invalid.
            if (!this._subscriptions.ContainsTopic(topic))
            {
                this._subscriptions.AddTopic(topic);
            }

            return this._subscriptions.AddSubscription(topic, session);
        }

        /// <summary>
        /// Returns false when the id is unknown, for instance after its topic or session was
        /// removed.
        /// </summary>
        internal bool RemoveSubscription(WampId subscription)
        {
            return this._subscriptions.RemoveSubscription(subscription);
        }

        #region Handle Incoming Messages
        private void OnPublish(IWampConnection connection, string rawMessage)
        {
            var message = this._serializer.DeserializePublish(rawMessage);
            this._log.Debug("Broker.Publish({0}) [{1}]", message.Topic, connection.Id);

            // Passing the connection's id as sender keeps the publisher from receiving its own
            // event; an unknown topic throws here, so no acknowledgement is sent.
            var publicationId = Publish(message, connection.Id);

            var options = message.Options;
            // An acknowledgement is sent only when the publisher asked for one; it echoes the
            // request id and carries the publication id.
            if (options != null && options.Acknowledge)
            {
                connection.Send(new PublishedMessage
                {
                    Publication = publicationId,
                    Request = message.Request
                });
            }
        }

        private void OnSubscribe(IWampConnection connection, string rawMessage)
        {
            var message = this._serializer.DeserializeSubscribe(rawMessage);
            this._log.Debug("Broker.Subscribe({0}) [{1}]", message.Topic, connection.Id);

            var subscriptionId = AddSubscription(message.Topic, connection.Id);

            // The reply echoes the request id so the client can pair it with its subscribe call.
            connection.Send(new SubscribedMessage
            {
                Request = message.Request,
                Subscription = subscriptionId
            });
        }

        private void OnUnsubscribe(IWampConnection connection, string rawMessage)
        {
            var message = this._serializer.DeserializeUnsubscribe(rawMessage);
            this._log.Debug("Broker.Unsubscribe({0}) [{1}]", message.Subscription, connection.Id);

            // The result is ignored: the Unsubscribed reply is sent even when the subscription id
            // was unknown.
            RemoveSubscription(message.Subscription);

            connection.Send(new UnsubscribedMessage
            {
                Request = message.Request
            });
        }

        private void OnError(IWampConnection connection, string rawMessage)
        {
            // Error messages are only deserialized and logged; nothing is answered or changed.
            var message = this._serializer.DeserializeError(rawMessage);
            this._log.Debug("Broker.Error({0}) [{1}]", message.Request, connection.Id);
        }
        #endregion

        #region WampSubscriptions Class

        /// <summary>
        /// _topics maps a topic to its subscription ids, and _subscriptions maps each id back to
        /// its topic and session; every add and remove updates both so the two stay in step.
        /// </summary>
        private class WampSubscriptions
        {
            private readonly IDictionary<string, ISet<WampId>> _topics;
            private readonly IDictionary<WampId, TopicAndSession> _subscriptions;

            public WampSubscriptions()
            {
                this._topics = new Dictionary<string, ISet<WampId>>();
                this._subscriptions = new Dictionary<WampId, TopicAndSession>();
            }

            public WampId AddSubscription(string topic, WampId session)
            {
                ISet<WampId> subscriptions;
                // An unknown topic gives WampId.Invalid and adds nothing.
                if (!this._topics.TryGetValue(topic, out subscriptions))
                {
                    return WampId.Invalid;
                }

                var subscriptionId = WampIdFactory.CreateRouterId();
                this._subscriptions.Add(subscriptionId, new TopicAndSession(topic, session));
                subscriptions.Add(subscriptionId);
                return subscriptionId;
            }

            public bool RemoveSubscription(WampId subscriptionId)
            {
                TopicAndSession topic;
                if (!this._subscriptions.TryGetValue(subscriptionId, out topic))
                    return false;

                this._subscriptions.Remove(subscriptionId);

                ISet<WampId> subscriptions;
                if (this._topics.TryGetValue(topic.Topic, out subscriptions))
                {
                    subscriptions.Remove(subscriptionId);
                }

                return true;
            }

            public void AddTopic(string topic)
            {
                this._topics.Add(topic, new HashSet<WampId>());
            }

            public bool ContainsTopic(string topic)
            {
                return this._topics.ContainsKey(topic);
            }

            public void RemoveTopic(string topic)
            {
                ISet<WampId> subscriptions;
                if (!this._topics.TryGetValue(topic, out subscriptions))
                    return;

                // The topic's set is removed and its ids are then cleared from the id map, so no
                // subscription is left pointing at a missing topic.
                this._topics.Remove(topic);

                foreach (var subscription in subscriptions)
                {
                    this._subscriptions.Remove(subscription);
                }
            }

            /// <summary>
            /// Lazy: the maps are read while the caller enumerates. Ids missing from the id map are
            /// skipped; includes keeps only the listed sessions and excludes drops the listed ones.
            /// </summary>
            [NotNull]
            public IEnumerable<KeyValuePair<WampId, WampId>> GetSubscriptions(string topic, ICollection<WampId> includes = null, ICollection<WampId> excludes = null)
            {
                ISet<WampId> subscriptions;
                if (!this._topics.TryGetValue(topic, out subscriptions))
                    yield break;

                foreach (var subscription in subscriptions)
                {
                    TopicAndSession topicAndSession;
                    if (!this._subscriptions.TryGetValue(subscription, out topicAndSession))
                        continue;

                    if (includes != null && !includes.Contains(topicAndSession.Session))
                        continue;

                    if (excludes != null && excludes.Contains(topicAndSession.Session))
                        continue;

                    yield return new KeyValuePair<WampId, WampId>(subscription, topicAndSession.Session);
                }
            }

            public void RemoveSession(WampId session)
            {
                // The matches are copied with ToList before removing, since changing a Dictionary
                // while enumerating it throws.
                var subscriptions = this._subscriptions.Where(p => p.Value.Session == session).ToList();

                foreach (var subscription in subscriptions)
                {
                    var subscriptionId = subscription.Key;
                    var topic = subscription.Value.Topic;

                    this._subscriptions.Remove(subscriptionId);

                    ISet<WampId> topicSubscriptions;
                    if (this._topics.TryGetValue(topic, out topicSubscriptions))
                    {
                        topicSubscriptions.Remove(subscriptionId);
                    }
                }
            }

            #region TopicAndSession Class

            /// <summary>
            /// Reverse lookup from a subscription id to its topic and session, needed to remove an
            /// id from its topic's set and to find a session's subscriptions.
            /// </summary>
            private class TopicAndSession
            {
                public TopicAndSession(string topic, WampId session)
                {
                    this.Topic = topic;
                    this.Session = session;
                }

                public string Topic { get; private set; }
                public WampId Session { get; private set; }
            }

            #endregion
        }

        #endregion
    }
    #endregion
}
