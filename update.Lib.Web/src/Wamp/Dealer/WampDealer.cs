namespace update.Lib.Web.Wamp.Dealer
{
    using Belnevo.Lib.OAuth2.Contract;
    using Broker;
    using Contracts;
    using Logging;
    using Messages;
    using Pipes;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    /// <summary>
    /// Handles WAMP CALL messages, by routing them to suitable endpoints previously registered.
    /// </summary>
    /// <remarks>
    /// Also known as a router in Web Application Messaging Protocol specification.
    /// </remarks>
    public sealed class WampDealer : IWampMessageHandler
    {
        /// <summary>
        /// The message types supported by this message handler.
        /// </summary>
        private static readonly ISet<MessageType> _messageTypes = new SortedSet<MessageType> { MessageType.Call };

        /// <summary>
        /// The serializer used to de-/serialize incoming messages.
        /// </summary>
        private readonly IWampMessageSerializer _serializer;

        /// <summary>
        /// The log.
        /// </summary>
        private readonly IFacilityLogWithIsLogged _log;

        /// <summary>
        /// The WebSocket server
        /// </summary>
        private readonly IWampServer _wampServer;

        /// <summary>
        /// Holds all registered procedures.
        /// </summary>
        private readonly IDictionary<string, IWampEndpointInvoker> _registrations = new Dictionary<string, IWampEndpointInvoker>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Initializes a new instance of the <see cref="WampDealer"/> class.
        /// </summary>
        /// <param name="serializer">The serializer to use, if serialization of request and response messages is required by this message handler.</param>
        /// <param name="wampServer">The server the dealer is part of.</param>
        public WampDealer(IWampMessageSerializer serializer, IWampServer wampServer)
        {
            this._wampServer = wampServer;
            this._serializer = serializer;
            this._log = Log.CreateFacilityLog(LogFacilities.Wamp, null);
        }

        /// <summary>
        /// Gets the message types supported by this message handler.
        /// </summary>
        /// <value>The set of supported message types.</value>
        public ISet<MessageType> MessageTypes
        {
            get
            {
                return _messageTypes;
            }
        }

        /// <summary>
        /// Handles the specified message.
        /// </summary>
        /// <param name="connection">The connection the message was received on.</param>
        /// <param name="messageType">The type of message received.</param>
        /// <param name="rawMessage">The raw message received.</param>
        public void OnMessage(IWampConnection connection, MessageType messageType, string rawMessage)
        {
            switch (messageType)
            {
                case MessageType.Call:
                    this.OnCall(connection, rawMessage);
                    break;

                default:
                    throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Message type '{0}' is not supported by this WAMP dealer.", messageType));
            }
        }

        /// <summary>
        /// Registers the invoker for the specified procedure.
        /// </summary>
        /// <param name="procedure">The name of the procedure.</param>
        /// <param name="invoker">The invoker to register.</param>
        public void Register(string procedure, IWampEndpointInvoker invoker)
        {
            this._registrations[procedure] = invoker;
        }

        /// <summary>
        /// Called when a procedure is unregistered.
        /// </summary>
        /// <param name="procedure">The name of the procedure.</param>
        /// <returns><c>true</c> if the procedure was previously registered and has been removed, <c>false</c> otherwise.</returns>
        public bool Unregister(string procedure)
        {
            return this._registrations.Remove(procedure);
        }

        /// <summary>
        /// Tries to look up a previously registered procedure.
        /// </summary>
        /// <param name="procedure">The name of the procedure.</param>
        /// <returns>The <see cref="IWampEndpointInvoker"/> to invoke for this procedure or <c>null</c> if not found.</returns>
        public IWampEndpointInvoker GetEndpoint(string procedure)
        {
            IWampEndpointInvoker registration;
            if (this._registrations.TryGetValue(procedure, out registration))
            {
                return registration;
            }

            return null;
        }

        /// <summary>
        /// Called when calls are raised.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="rawMessage">The raw message.</param>
        /// <exception cref="WampException"></exception>
        private void OnCall(IWampConnection connection, string rawMessage)
        {
            IWampEndpointInvoker endpoint = null;
            // The endpoint lookup runs inside the deserializer callback, so the procedure's
            // invoker is known while the arguments are parsed. If deserialization fails, the error
            // is reported there and message comes back null.
            CallMessage message = Wamp.WampTools.WithErrorHandling(connection, () => _serializer.DeserializeCall(rawMessage, m => endpoint = this.GetEndpoint(m.Procedure)));

            if (message == null)
            {
                // Nothing more to do; the message handling failed already
                return;
            }

            // A call with no options or with an empty access token is rejected before any expiry,
            // signature or authorization check. The exception is thrown inside WithErrorHandling,
            // which turns it into an error reply to the caller.
            if (message.Options == null || string.IsNullOrEmpty(message.Options.OAuth2AccessToken))
            {
                Wamp.WampTools.WithErrorHandling(connection, message, () =>
                {
                    this._log.Error("Dealer.OnCall({0}) [{1}]", message.Procedure, connection.Id);
                    throw new WampException(ErrorUids.Wamp.ErrorMessage, "Invalid token")
                    {
                        MessageType = message.MessageType,
                        Request = message.Request
                    };
                });
                return;
            }

            // The expiry check comes first. After that, the presence of the timestamp and
            // signature must match whether a handshake is required. Without a handshake, sending
            // either one fails the call. With a handshake, both must be present.
            bool expired = this._wampServer.IsSignatureRequiredAndExpired(message.Options.ExpirationTimestamp);
            if (!expired)
            {
                if (!this._wampServer.AuthorizationThumbprintProvider.IsHandshakeRequired())
                {
                    if (!string.IsNullOrEmpty(message.Options.ExpirationTimestamp) || !string.IsNullOrEmpty(message.Options.Signature))
                        expired = true;
                }
                else if (string.IsNullOrEmpty(message.Options.ExpirationTimestamp) || string.IsNullOrEmpty(message.Options.Signature))
                    expired = true;
            }

            if (expired)
            {
                Wamp.WampTools.WithErrorHandling(connection, message, () =>
                {
                    this._log.Error("Dealer.OnCall({0}) [{1}]", message.Procedure, connection.Id);
                    throw new WampException(ErrorUids.Wamp.ErrorMessage, "Request expired")
                    {
                        MessageType = message.MessageType,
                        Request = message.Request
                    };
                });
                return;
            }

            // The signed data joins four values with colons: WebUniqueIdentifier, Procedure,
            // RawArguments and ExpirationTimestamp. For example, "w1:app.ping:[1]:123".
            // RawArguments is the raw argument text, so changing how it is captured changes what
            // is verified.
            AccessRequest accessRequest = new AccessRequest()
            {
                AccessToken = message.Options.OAuth2AccessToken,
                HandshakeSignature = message.Options.Signature,
                RequestData = string.Format("{0}:{1}:{2}:{3}", message.Options.WebUniqueIdentifier, message.Procedure, message.RawArguments, message.Options.ExpirationTimestamp)
            };

            // Connections of type PipeBrowserManagerConnection skip the OAuth2 GetAccess check but
            // still pass the token and expiry checks above.
            bool pipeManager = connection is PipeBrowserManagerConnection;

            bool isAuthorized = true;
            if (!pipeManager)
                isAuthorized = this._wampServer.OAuth2Provider.GetAccess(accessRequest);

            if (isAuthorized)
            {
                Wamp.WampTools.WithErrorHandling(connection, message, () =>
                {
                    this._log.Debug("Dealer.Call({0}) [{1}]", message.Procedure, connection.Id);

                    // An unknown procedure is reported only after authorization, so unauthorized
                    // callers get "Unauthorized" instead of an invalid-procedure error.
                    if (endpoint == null)
                    {
                        throw new WampException(ErrorUids.Wamp.InvalidProcedure, string.Format(CultureInfo.InvariantCulture, "No endpoint was found for procedure '{0}'", message.Procedure))
                        {
                            MessageType = message.MessageType,
                            Request = message.Request
                        };
                    }

                    // A null response sends nothing back.
                    var response = endpoint.Invoke(connection, message);
                    if (response != null)
                    {
                        connection.Send(response);
                    }
                });
            }
            else
            {
                Wamp.WampTools.WithErrorHandling(connection, message, () =>
                {
                    this._log.Error("Dealer.OnCall({0}) [{1}]", message.Procedure, connection.Id);
                    throw new WampException(ErrorUids.Wamp.ErrorMessage, "Unauthorized")
                    {
                        MessageType = message.MessageType,
                        Request = message.Request
                    };
                });
            }
        }
    }
}
