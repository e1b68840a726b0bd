namespace update.Lib.Web.Wamp.Caller
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Broker;
    using Messages;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using Logging;

    /// <summary>
    /// Allows calling WAMP procedures.
    /// </summary>
    public sealed class WampCaller : IWampMessageHandler
    {
        /// <summary>
        /// The message types supported by this message handler.
        /// </summary>
        private static readonly ISet<MessageType> _messageTypes = new SortedSet<MessageType> { MessageType.Result };

        /// <summary>
        /// The server.
        /// </summary>
        private readonly IWampServer _server;

        /// <summary>
        /// The dictionary containing pending (RPC) calls.
        /// </summary>
        private readonly IDictionary<WampId, Call> _pendingCalls = new Dictionary<WampId, Call>();

        /// <summary>
        /// The serializer used to de-/serialize incoming messages.
        /// </summary>
        private readonly IWampMessageSerializer _serializer;

        /// <summary>
        /// The log for this file.
        /// </summary>
        private readonly IFacilityLogWithIsLogged _log;

        /// <summary>
        /// Initializes a new instance of the <see cref="WampCaller" /> class.
        /// </summary>
        /// <param name="server">The WAMP server.</param>
        /// <param name="serializer">The serializer to use.</param>
        public WampCaller(IWampServer server, IWampMessageSerializer serializer)
        {
            this._server = server;
            this._serializer = serializer;
            this._log = Log.CreateFacilityLog(LogFacilities.Wamp, null);
        }

        /// <summary>
        /// Gets the message types supported by this message handler.
        /// </summary>
        /// <value>The types of messages supported by this message handler.</value>
        public ISet<MessageType> MessageTypes
        {
            get
            {
                return _messageTypes;
            }
        }

        /// <summary>
        /// Processes a new message.
        /// </summary>
        /// <param name="connection">The connection the message was received on.</param>
        /// <param name="messageType">The type of the received message.</param>
        /// <param name="rawMessage">The raw received message.</param>
        public void OnMessage(IWampConnection connection, MessageType messageType, string rawMessage)
        {
            // The Error case is handled here even though MessageTypes lists only Result, so errors
            // arrive only if something outside this class routes them here.
            switch (messageType)
            {
                case MessageType.Error:
                    this.OnError(connection, rawMessage);
                    break;

                case MessageType.Result:
                    this.OnResult(connection, rawMessage);
                    break;

                default:
                    throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Message type '{0}' is not supported by this WAMP caller.", messageType));
            }
        }

        /// <summary>
        /// Initiates a call of a WAMP procedure.
        /// </summary>
        /// <param name="session">The session to use when calling the procedure.</param>
        /// <param name="message">The message to use when performing the call.</param>
        /// <param name="returnType">The expected return type, or <c>null</c> if void.</param>
        /// <returns>A task that will be resolved when the result message is received.</returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public Task<ResultMessage> CallAsync(WampId session, CallMessage message, Type returnType = null)
        {
            // The connection is looked up before the request is checked, and it is used without a
            // null check.
            var endpoint = this._server.GetConnection(session);

            var request = message.Request;
            if (!request.IsValid)
            {
                throw new InvalidOperationException("Failed to call WAMP method without a valid request id.");
            }

            var call = new Call
            {
                Endpoint = new WampEndpointInfo(null, returnType)
            };

            lock (this._pendingCalls)
            {
                // Add throws on a duplicate request id that is still pending, so ids must be
                // unique among open calls.
                this._pendingCalls.Add(request, call);
            }

            try
            {
                endpoint.Send(message);
            }
            catch (Exception ex)
            {
                // If sending fails, the entry is removed from _pendingCalls and the task faults.
                lock (this._pendingCalls)
                {
                    this._pendingCalls.Remove(request);
                }

                call.CompletionSource.SetException(ex);
            }

            return call.CompletionSource.Task;
        }

        /// <summary>
        /// Processes a received result message.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="rawMessage">The raw message.</param>
        private void OnResult(IWampConnection connection, string rawMessage)
        {
            Call call = null;
            ResultMessage message;
            // Deserialization runs under the lock because the callback reads _pendingCalls to find
            // the expected result type for the arguments.
            lock (this._pendingCalls)
            {
                message = this._serializer.DeserializeResult(rawMessage, m =>
                {
                    if (this._pendingCalls.TryGetValue(m.Request, out call))
                    {
                        return call.Endpoint;
                    }

                    return null;
                });

                if (call == null)
                {
                    // Unsolicited results are ignored without touching any task. They are still
                    // fully deserialized, with no endpoint info.
                    this._log.Warning("Ignoring unsolicited RESULT message with request id {0}.", message.Request);
                    return;
                }

                this._pendingCalls.Remove(message.Request);
            }

            this._log.Debug("Caller.Result({0}) [{1}]", message.Request, connection.Id);

            // TrySetResult is used so a task that has already completed, for example one faulted
            // by a failed send, does not throw.
            call.CompletionSource.TrySetResult(message);
        }

        /// <summary>
        /// Processes a received error message.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="rawMessage">The raw message.</param>
        private void OnError(IWampConnection connection, string rawMessage)
        {
            // Only the request id is read first, because the error body is parsed after the
            // pending call has been found and removed.
            WampId request = this._serializer.DeserializeRequest(rawMessage);
            this._log.Debug("Caller.Error({0}) [{1}]", request, connection.Id);

            Call call;
            lock (this._pendingCalls)
            {
                // Note that we don't know the expected error type at this stage
                if (!this._pendingCalls.TryGetValue(request, out call))
                {
                    this._log.Warning("Ignoring unsolicited ERROR message with request id {0}.", request);
                    return;
                }

                this._pendingCalls.Remove(request);
            }

            // Errors are parsed with no endpoint info, so their arguments are left untyped.
            var message = this._serializer.DeserializeError(rawMessage, null);
            call.CompletionSource.TrySetException(WampTools.ToException(message));
        }

        /// <summary>
        /// Defines the <see cref="Call" />
        /// </summary>
        private class Call
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Call"/> class.
            /// </summary>
            public Call()
            {
                // Each call owns one completion source, and it is completed exactly once by a
                // result, an error or a failed send.
                this.CompletionSource = new TaskCompletionSource<ResultMessage>();
            }

            /// <summary>
            /// Gets a source used for synchronization.
            /// </summary>
            public TaskCompletionSource<ResultMessage> CompletionSource { get; private set; }

            /// <summary>
            /// Gets or sets the endpoint info describing the expected result of the call.
            /// </summary>
            public IWampEndpointInfo Endpoint { get; set; }
        }
    }
}
