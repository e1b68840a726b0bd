namespace update.Lib.Web.Pipes
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;

    using update.Lib.Logging;
    using update.Lib.Web.Pipes.Contracts;
    using update.Lib.Web.Pipes.Shared;

    /// <summary>
    /// The pipe named server.
    /// </summary>
    public class PipeServer : ICommunicationServer, IDisposable
    {
        /// <summary>
        /// The name.
        /// </summary>
        private readonly string _pipeName;

        /// <summary>
        /// The _synchronization context.
        /// </summary>
        private readonly SynchronizationContext _synchronizationContext;

        /// <summary>
        /// The _servers.
        /// </summary>
        private readonly IDictionary<string, ICommunicationInternalServer> _servers;
        /// <summary>
        /// This exposes the live dictionary, keyed by internal server id, not by client id.
        /// </summary>
        public IDictionary<string, ICommunicationInternalServer> Sessions => _servers;

        /// <summary>
        /// The logger
        /// </summary>
        private readonly IFacilityLog _log;
        /// <summary>
        /// pipes are created and connect instantiated.
        /// </summary>
        private const int MaxNumberOfServerInstances = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="PipeServer"/> class. PipeServer is initialized.
        /// </summary>
        public PipeServer()
        {
            // Clients must pass this same name as serverId to PipeClient to connect.
            this._pipeName = "CRMWampServer";
            // This captures the context of the constructing thread. Events are posted back to it,
            // or to the thread pool when there is none.
            this._synchronizationContext = AsyncOperationManager.SynchronizationContext;
            this._servers = new ConcurrentDictionary<string, ICommunicationInternalServer>();
            _log = Log.CreateFacilityLog(LogFacilities.NamedPipes);
        }

        /// <summary>
        /// Occurs when message has received.
        /// </summary>
        public event EventHandler<MessageReceivedEventArgs> MessageReceivedEvent;

        /// <summary>
        /// Occurs when client has connected.
        /// </summary>
        public event EventHandler<ClientConnectedEventArgs> ClientConnectedEvent;

        /// <summary>
        /// Occurs when client has disconnected.
        /// </summary>
        public event EventHandler<ClientDisconnectedEventArgs> ClientDisconnectedEvent;

        public bool ClientIsConnected(string webUniqueIdentifier)
        {
           // This compares against client ids, not against the internal server ids used as
           // dictionary keys.
           return _servers.Any(s => s.Value.ClientId == webUniqueIdentifier);
        }

        /// <summary>
        /// Gets the pipeline server id.
        /// </summary>
        public string ServerId
        {
            get 
            { 
                return this._pipeName;
            }  
        }

        /// <summary>
        /// Starts server.
        /// </summary>
        public void Start()
        {
            this.StartNamedPipeServer();
        }

        /// <summary>
        /// Stops server.
        /// </summary>
        public void Stop()
        {
            // Handlers are removed before Stop so that a disconnect raised while stopping does not
            // try to change the dictionary during the loop.
            foreach (var server in this._servers.Values)
            {
                try
                {
                    this.UnregisterFromServerEvents(server);
                    server.Stop();
                }
                catch (Exception)
                {
                    _log.Critical("Launcher pipe server failed to stop server");
                }
            }

            this._servers.Clear();
        }

        /// <summary>
        /// It starts the pipe client thread and it will invoked on thread context.
        /// </summary>
        private void StartNamedPipeServer()
        {
            var server = new InternalPipeServer(this._pipeName, MaxNumberOfServerInstances);
            // The entry is registered before Start so that a client connecting at once finds its
            // session in the dictionary.
            this._servers[server.Id] = server;
            server.ClientConnectedEvent += this.ClientConnectedHandler;
            server.ClientDisconnectedEvent += this.ClientDisconnectedHandler;
            server.MessageReceivedEvent += this.MessageReceivedHandler;
            server.Start();
        }

        /// <summary>
        /// Stops the pipe client thead and it will invoked on thread context.
        /// </summary>
        private void StopNamedPipeServer(string id)
        {
            // This throws KeyNotFoundException if the id has already been removed.
            this.UnregisterFromServerEvents(this._servers[id]);
            this._servers[id].Stop();
            this._servers.Remove(id);
        }

        /// <summary>
        /// Unregisters from server events.
        /// </summary>
        /// <param name="server">The server.</param>
        private void UnregisterFromServerEvents(ICommunicationInternalServer server)
        {
            server.ClientConnectedEvent -= this.ClientConnectedHandler;
            server.ClientDisconnectedEvent -= this.ClientDisconnectedHandler;
            server.MessageReceivedEvent -= this.MessageReceivedHandler;
        }

        /// <summary>
        /// Posts the given data to the thread that captured the AsynchronizationContext. The call MessageReceived event.
        /// </summary>
        /// <param name="eventArgs">The event args.</param>
        private void OnMessageReceived(MessageReceivedEventArgs eventArgs)
        {
            // Post is asynchronous, so handlers run later on the captured context, not on the
            // pipe's I/O thread.
            this._synchronizationContext.Post(e => EventHandlerExtensions.SafeInvoke(this.MessageReceivedEvent, this, (MessageReceivedEventArgs)e), eventArgs);
        }

        /// <summary>
        /// Posts the given data to the thread that captured the AsynchronizationContext. The call connect event.
        /// </summary>
        /// <param name="eventArgs">The event args.</param>
        private void OnClientConnected(ClientConnectedEventArgs eventArgs)
        {
            this._synchronizationContext.Post(e => EventHandlerExtensions.SafeInvoke(this.ClientConnectedEvent, this, (ClientConnectedEventArgs)e), eventArgs);
        }

        /// <summary>
        /// Posts the given data to the thread that captured the AsynchronizationContext. The call disconnect event.
        /// </summary>
        /// <param name="eventArgs">The event args.</param>
        private void OnClientDisconnected(ClientDisconnectedEventArgs eventArgs)
        {
            this._synchronizationContext.Post(e => EventHandlerExtensions.SafeInvoke(this.ClientDisconnectedEvent, this, (ClientDisconnectedEventArgs)e), eventArgs);
            // This removes by ClientId, while sessions are keyed by InternalServerId; the caller
            // then removes by the server id.
            if (this._servers.ContainsKey(eventArgs.ClientId))
            {
                this._servers.Remove(eventArgs.ClientId);
            }
        }

        /// <summary>
        /// Clients the connected handler. Event handler when client connected
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The event args.</param>
        private void ClientConnectedHandler(object sender, ClientConnectedEventArgs eventArgs)
        {
            this.OnClientConnected(eventArgs);

            // Spin loop for pipeline connection
            this.StartNamedPipeServer();
        }

        /// <summary>
        /// Clients the disconnected handler. Event invoke on client disconnected
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The event args.</param>
        private void ClientDisconnectedHandler(object sender, ClientDisconnectedEventArgs eventArgs)
        {
            this.OnClientDisconnected(eventArgs);
            // The disconnected instance is stopped and dropped; a listener created in
            // ClientConnectedHandler keeps accepting clients.
            this.StopNamedPipeServer(eventArgs.InternalServerId);
        }

        /// <summary>
        /// Event invoke on message received
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The event args.</param>
        private void MessageReceivedHandler(object sender, MessageReceivedEventArgs eventArgs)
        {
            this.OnMessageReceived(eventArgs);
        }

        /// <summary>
        /// Send message to client
        /// </summary>
        /// <param name="clientId">
        /// The client Id
        /// </param>
        /// <param name="message">
        /// The message
        /// </param>
        /// <returns>
        /// Task result of type TaskResult
        /// </returns>
        public TaskResult SendMessage(string clientId, string message)
        {
            var pipeMessage = new PipeMessage { ClientId = clientId, Message = message };
            return SendMessage(pipeMessage);
        }

        /// <summary>
        /// Send message to client
        /// </summary>
        /// <param name="message">
        /// The message
        /// </param>
        /// <returns>
        /// Task result of type TaskResult
        /// </returns>
        public TaskResult SendMessage(PipeMessage message)
        {
            if (!string.IsNullOrEmpty(message.ClientId))
            {
                // If several sessions carry the same ClientId, the first one found receives the
                // message.
                var server = this._servers.FirstOrDefault(s => s.Value.ClientId == message.ClientId);
                if (server.Value != null)
                {
                    // The send is not awaited, so IsSuccess only means a session was found, not
                    // that the message was delivered.
                    server.Value.SendMessage(message);
                    return new TaskResult { IsSuccess = true };
                }
            }

            return new TaskResult
            {
                IsSuccess = false,
                ErrorMessage = "Pipe ClientId not found" 
            };
        }

        #region IDisposable

        /// <summary>
        /// IDisposable IDisposable Pattern Implementation
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A virtual method to free resource
        /// </summary>
        /// <param name="disposing">
        /// value to identify if object is disposed or not
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // The disposing flag is ignored, and every session is stopped either way.
            this.Stop();
        }
        #endregion
    }
}
