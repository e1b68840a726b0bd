/*
 * Runs one server end of a named pipe that serves a single client, reads UTF-8 text messages from
 * it, and raises events when the client connects, sends a message or disconnects. The constructor
 * builds the pipe with an access list. Start begins an asynchronous wait for a client, and the
 * connection callback starts a chain of reads in which each read callback schedules the next one.
 * The first message that carries a client id becomes the handshake, and later messages are passed
 * on only when their id matches it. A zero-byte read or an IO failure ends the chain, raises the
 * disconnect event and stops the server; _isStopping and a lock keep the callbacks off a pipe that
 * is stopping.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

using update.Lib.Logging;
using update.Lib.Web.Pipes.Contracts;
using update.Lib.Web.Pipes.Shared;

namespace update.Lib.Web.Pipes
{
    /// <summary>
    /// One instance serves one connection, and Id is a fresh GUID per instance, so event handlers
    /// can tell apart several instances on the same pipe name.
    /// </summary>
    internal class InternalPipeServer : ICommunicationInternalServer, IDisposable
    {
        private readonly NamedPipeServerStream _pipeServer;
        private readonly IFacilityLog _log;
        /// <summary>
        /// Stop sets this first, and both callbacks check it before and again inside the lock, so a
        /// callback that fires during or after Stop leaves the closed pipe alone.
        /// </summary>
        private bool _isStopping;
        /// <summary>
        /// Used for the pipe's in and out buffers and as the size of each read, so one read returns
        /// at most 2048 bytes and longer messages arrive over several reads.
        /// </summary>
        private const int BufferSize = 2048;
        /// <summary>
        /// One Decoder is kept across reads, so a multi-byte UTF-8 character split between two
        /// reads is held back and completed on the next read.
        /// </summary>
        private readonly Decoder _decoder = Encoding.UTF8.GetDecoder();

        public string Id { get; private set; }    

        /// <summary>
        /// The first received message with a client id; it stays null until then, and ClientId
        /// reads through it.
        /// </summary>
        public PipeMessage Handshake { get; private set; }

        public string ClientId
        {
            get
            {
                if (this.Handshake == null) return null;
                return this.Handshake.ClientId;
            }
        }

        public event EventHandler<ClientConnectedEventArgs> ClientConnectedEvent;
        public event EventHandler<ClientDisconnectedEventArgs> ClientDisconnectedEvent;
        public event EventHandler<MessageReceivedEventArgs> MessageReceivedEvent;

        /// <summary>
        /// Serialises the connection callback with the disconnect path in EndReadCallback; both
        /// recheck _isStopping after taking it.
        /// </summary>
        private readonly object _lockingObject = new object();

        public string ServerId
        {
            get { return Id; }
        }

        /// <summary>
        /// Each access rule is added in its own try block, so a failed account lookup or rule only
        /// logs an error and the pipe is still created with the rules that were added. A failure
        /// outside those blocks is logged and rethrown. Message transmission mode keeps each write
        /// as one message, which EndReadCallback relies on through IsMessageComplete.
        /// </summary>
        public InternalPipeServer(string pipeName, int maxNumberOfServerInstances)
        {
            try
            {
                this._log = Log.CreateFacilityLog(LogFacilities.NamedPipes);

                this._log.Debug("InternalPipeServer.ctor(): Creating PipeSecurity...");
                var pipeSecurity = new PipeSecurity();

                // This name is kept as the fallback when translating the world SID to an account
                // name fails.
                var everyoneAccountName = "Everyone";
                try
                {
                    this._log.Debug("InternalPipeServer.ctor(): Getting world account name.");
                    everyoneAccountName = GetAccountName(WellKnownSidType.WorldSid);
                    this._log.Debug("InternalPipeServer.ctor(): World account name: {0}.", everyoneAccountName);
                }
                catch (Exception e)
                {
                    this._log.Error("InternalPipeServer() ERROR: {0}", e.Message);
                    this._log.Debug("InternalPipeServer() Call Stack: {0}", e.StackTrace);
                }

                try
                {
                    this._log.Debug("InternalPipeServer.ctor(): Adding access rights rules ReadWrite to {0}.",
                        everyoneAccountName);
                    // Read and write for everyone lets clients running under other accounts open
                    // the pipe.
                    pipeSecurity.AddAccessRule(new PipeAccessRule(everyoneAccountName,
                        PipeAccessRights.ReadWrite, AccessControlType.Allow));
                }
                catch (Exception e)
                {
                    this._log.Error("InternalPipeServer() ERROR: {0}", e.Message);
                    this._log.Debug("InternalPipeServer() Call Stack: {0}", e.StackTrace);
                }

                try
                {
                    // The current user gets full control, and the identity is disposed once its
                    // SID has been read.
                    using (var currentIdentity = WindowsIdentity.GetCurrent())
                    {
                        var currentUser = currentIdentity.User;
                        this._log.Debug("InternalPipeServer.ctor(): Adding access rights rules FullControl to {0}.",
                            currentUser);
                        pipeSecurity.AddAccessRule(new PipeAccessRule(currentUser,
                            PipeAccessRights.FullControl, AccessControlType.Allow));
                    }
                }
                catch (Exception e)
                {
                    this._log.Error("InternalPipeServer() ERROR: {0}", e.Message);
                    this._log.Debug("InternalPipeServer() Call Stack: {0}", e.StackTrace);
                }

                this._log.Debug("InternalPipeServer.ctor(): Creating NamedPipeServerStream...");
                // BeginWaitForConnection needs the pipe to be opened with
                // PipeOptions.Asynchronous.
                this._pipeServer = new NamedPipeServerStream(
                    pipeName,
                    PipeDirection.InOut,
                    maxNumberOfServerInstances,
                    PipeTransmissionMode.Message,
                    PipeOptions.Asynchronous,
                    BufferSize,
                    BufferSize,
                    pipeSecurity
                    );

                this.Id = Guid.NewGuid().ToString();
                this._log.Debug("InternalPipeServer.ctor(): Id={0}", this.Id.ToString());
            }
            catch (Exception e)
            {
                this._log.Error("InternalPipeServer() ERROR: {0}", e.Message);
                this._log.Debug("InternalPipeServer() Call Stack: {0}", e.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Returns at once, and WaitForConnectionCallback runs later on a pool thread when a client
        /// connects. A failure to begin the wait is logged as critical and rethrown.
        /// </summary>
        public void Start()
        {
            this._log.Debug("InternalPipeServer.Start().");
            try
            {
                this._pipeServer.BeginWaitForConnection(WaitForConnectionCallback, null);
            }
            catch (Exception e)
            {
                this._log.Critical(e.Message);
                throw;
            }
        }

        /// <summary>
        /// _isStopping is set before anything else so that pending callbacks back off. The pipe is
        /// closed and disposed in finally even when Disconnect throws, so the instance cannot be
        /// started again after Stop.
        /// </summary>
        public void Stop()
        {
            this._isStopping = true;
            try
            {
                if (this._pipeServer.IsConnected)
                {
                    this._pipeServer.Disconnect();
                }
            }
            catch (Exception e)
            {
                this._log.Critical(e.Message);
                throw;
            }
            finally 
            {
                this._pipeServer.Close();
                this._pipeServer.Dispose();
            }
        }

        /// <summary>
        /// info is passed as the async state, so EndReadCallback can keep appending to the same
        /// StringBuilder until the message is complete.
        /// </summary>
        private void BeginRead(PipMessageReadInfo info)
        {
            try
            {
                this._pipeServer.BeginRead(info.Buffer, 0, BufferSize, EndReadCallback, info);
            }
            catch (Exception e)
            {
                this._log.Critical(e.Message);
                throw;
            }
        }

        /// <summary>
        /// The first check skips the lock when stopping; the second is needed because Stop may run
        /// in between, and this keeps a connection from being completed on a pipe Stop has closed.
        /// </summary>
        private void WaitForConnectionCallback(IAsyncResult result)
        {
            if (!this._isStopping)
            {
                this._log.Debug("InternalPipeServer.WaitForConnectionCallback().");
                lock (this._lockingObject)
                {
                    if (!this._isStopping)
                    {
                        this._pipeServer.EndWaitForConnection(result);
                        // A fresh read state starts the read chain for this connection.
                        BeginRead(new PipMessageReadInfo(BufferSize));
                    }
                }
            }
        }

        /// <summary>
        /// A disposed pipe means Stop already ran, so the callback ends quietly. An IOException is
        /// treated as a zero-byte read, which leads to the disconnect branch.
        /// </summary>
        private void EndReadCallback(IAsyncResult result)
        {
            int bytesRead;
            try
            {
                bytesRead = this._pipeServer.EndRead(result);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (IOException)
            {
                bytesRead = 0;
            }
            if (bytesRead > 0)
            {
                var info = (PipMessageReadInfo)result.AsyncState;
                // GetMaxCharCount gives an upper bound (2048 bytes give at most 2049 chars), so
                // the array is large enough even with bytes held back from the previous read.
                var chars = new char[Encoding.UTF8.GetMaxCharCount(bytesRead)];
                var charCount = this._decoder.GetChars(info.Buffer, 0, bytesRead, chars, 0);
                info.StringBuilder.Append(chars, 0, charCount);

                // A message longer than BufferSize spans several reads, and the same info is read
                // into again until the last part arrives. For example, a 5000-byte message takes
                // reads of 2048, 2048 and 904 bytes and raises one event.
                if (!this._pipeServer.IsMessageComplete)
                {
                    BeginRead(info);
                    return;
                }

                // Trailing NUL characters are removed from the joined text before it is handled.
                var received = info.StringBuilder.ToString().TrimEnd(new[] { '\0' });
                try
                {
                    OnMessageReceived(received);
                }
                catch (Exception e)
                {
                    // Text that is not JSON makes reading PipeMessage throw; the message is dropped
                    // and reading goes on.
                    this._log.Critical(e.Message);
                }

                // A new read state is used for the next message, so text from this one is not
                // carried over.
                BeginRead(new PipMessageReadInfo(BufferSize));
            }
            else
            {
                // The double check under the lock makes the disconnect event and Stop run at most
                // once, and not at all after an outside call to Stop.
                if (!this._isStopping)
                {
                    lock (this._lockingObject)
                    {
                        if (!this._isStopping)
                        {
                            OnDisconnected();
                            Stop();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Until a handshake exists, the first message with a non-empty client id is stored as
        /// Handshake and raises the connected event instead of the message event. After that, a
        /// message is passed on only when its client id equals the handshake's. Messages with
        /// another id or no parsed message are dropped without notice.
        /// </summary>
        private void OnMessageReceived(string message)
        {
            var eventArgs = new MessageReceivedEventArgs()
            {
                Message = message,
                InternalServerId = Id
            };

            if (string.IsNullOrEmpty(this.ClientId) && eventArgs.PipeMessage != null
                && !string.IsNullOrEmpty(eventArgs.PipeMessage.ClientId))
            {
                Handshake = eventArgs.PipeMessage;
                OnConnected();
                return;
            }

            if (!string.IsNullOrEmpty(this.ClientId) && MessageReceivedEvent != null && eventArgs.PipeMessage != null && eventArgs.PipeMessage.ClientId == this.ClientId)
            {
                this.MessageReceivedEvent(this, eventArgs);
            }
        }

        private void OnConnected()
        {
            if (ClientConnectedEvent != null)
            {
                ClientConnectedEvent(this, new ClientConnectedEventArgs()
                {
                    ClientId = ClientId,
                    InternalServerId = Id
                });
            }
        }

        private void OnDisconnected()
        {
            if (ClientDisconnectedEvent != null)
            {
                ClientDisconnectedEvent(this, new ClientDisconnectedEventArgs()
                {
                    ClientId = ClientId,
                    InternalServerId = Id
                });
            }
        }

        /// <summary>
        /// Translates a well-known SID into the localised account name of this machine.
        /// </summary>
        private static string GetAccountName(WellKnownSidType sidType)
        {
            return new SecurityIdentifier(sidType, null)
                .Translate(typeof(NTAccount)).ToString();
        }

        /// <summary>
        /// Serialises the message to JSON text, which the string overload sends as UTF-8.
        /// </summary>
        public Task<TaskResult> SendMessage(PipeMessage message)
        {
            var js = new JavaScriptSerializer();
            var result = js.Serialize(message);
            return SendMessage(result);
        }

        /// <summary>
        /// Throws IOException at once when no client is connected. Otherwise the task completes
        /// with success once the write has ended and the pipe is flushed, or it faults with the
        /// write's exception.
        /// </summary>
        public Task<TaskResult> SendMessage(string message)
        {
            var task = new TaskCompletionSource<TaskResult>();
            if (this._pipeServer.IsConnected)
            {
                var buffer = Encoding.UTF8.GetBytes(message);
                this._pipeServer.BeginWrite(buffer, 0, buffer.Length,
                    asyncResult =>
                    {
                        try
                        {
                            task.SetResult(this.EndWriteCallback(asyncResult));
                        }
                        catch (Exception e)
                        {
                            task.SetException(e);
                        }
                    }, null);
            }
            else
            {
                this._log.Critical("Launcher server cannot send message, pipe is not connected");
                throw new IOException("pipe is not connected");
            }
            return task.Task;
        }

        /// <summary>
        /// Flushes after ending the write, so the task reports success only after the data is
        /// pushed through.
        /// </summary>
        private TaskResult EndWriteCallback(IAsyncResult asyncResult)
        {
            this._pipeServer.EndWrite(asyncResult);
            this._pipeServer.Flush();
            return new TaskResult { IsSuccess = true };
        }

        #region IDisposable region

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The pipe stream is disposed whether or not Stop ran first, and the disposing flag is not
        /// checked.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this._pipeServer != null)
            {
                this._pipeServer.Dispose();
            }
        }
        #endregion
    }
}
