namespace update.Lib.Web.Pipes
{
    #region Using Directives

    using System;
    using System.IO;
    using System.IO.Pipes;
    using System.Security.Principal;
    using System.Text;
    using System.Threading.Tasks;
    using System.Web.Script.Serialization;

    using update.Lib.Logging;
    using update.Lib.Web.Pipes.Contracts;
    using update.Lib.Web.Pipes.Shared;

    #endregion
    
    /// <summary>
    /// The class manages the named pipe client
    /// </summary>
    public class PipeClient : ICommunicationClient, IDisposable
    {
        #region Fields

        /// <summary>
        /// The logger
        /// </summary>
        private readonly IFacilityLog _log;

        /// <summary>
        /// The size of the read buffer
        /// </summary>
        private const int BufferSize = 2048;

        /// <summary>
        /// Name pipe client stream
        /// </summary>
        private readonly NamedPipeClientStream _pipeClient;

        /// <summary>
        /// A value indicating whether the pipe is in stopping phase
        /// </summary>
        private bool _isStopping;

        /// <summary>
        /// An object used for synchronization lock
        /// </summary>
        private readonly object _lockingObject = new object();

        /// <summary>
        /// Decoder that keeps partial UTF-8 characters between read chunks
        /// </summary>
        private readonly Decoder _decoder = Encoding.UTF8.GetDecoder();

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PipeClient"/> class
        /// </summary>
        /// <param name="serverId">
        /// The server id
        /// </param>
        /// <param name="clientId">
        /// The client id.
        /// </param>
        public PipeClient(string serverId, string clientId)
        {
            // The id is compared with the ClientId inside each incoming PipeMessage, and messages
            // carrying any other id are dropped before MessageReceivedEvent is raised.
            this.ClientId = clientId;
            _log = Log.CreateFacilityLog(LogFacilities.NamedPipes);
            // The local machine is addressed by ".". Asynchronous options are required for the
            // BeginRead and BeginWrite calls used below.
            this._pipeClient = new NamedPipeClientStream(".", serverId, PipeDirection.InOut, PipeOptions.Asynchronous, TokenImpersonationLevel.Impersonation);
        }

        #endregion

        #region Public Properties

        /// <summary>Gets or sets the client id.</summary>
        public string ClientId { get; set; }

        /// <summary>Gets or sets a value indicating whether the pipe client is open for communication.</summary>
        /// <value><c>true</c> if open for communication; otherwise, <c>false</c>.</value>
        public bool IsStarted { get; set; }
        #endregion

        #region Public Events

        /// <summary>
        /// Occurs when on start.
        /// </summary>
        public event EventHandler OnStart;

        /// <summary>
        /// Occurs when on stop
        /// </summary>
        public event EventHandler OnStop;

        /// <summary>
        /// Occurs when on message received
        /// </summary>
        public event EventHandler<MessageReceivedEventArgs> MessageReceivedEvent;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The start the named pipe client process
        /// </summary>
        public void Start()
        {
            // This waits at most 10000 ms, that is ten seconds, for the server pipe and throws if
            // it is not available in that time.
            this._pipeClient.Connect(10000);
            // Reading must be started before OnStart fires so that a reply sent at once by the
            // server is not missed.
            this.BeginRead(new PipMessageReadInfo(BufferSize));
            this.IsStarted = true;
            if (OnStart != null)
            {
                this.OnStart(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Stop the pipe client operation
        /// </summary>
        public void Stop()
        {
            // This is set before the pipe is closed so that the zero-byte read caused by closing
            // does not call Stop a second time.
            this._isStopping = true;

            try
            {
                // This blocks until the server has read every byte written, so pending replies are
                // delivered before the pipe is closed.
                _pipeClient.WaitForPipeDrain();
            }
            catch (IOException)
            {
                // The server end may already be closed, in which case there is nothing to drain.
            }
            finally
            {
                this._pipeClient.Close();
                this._pipeClient.Dispose();
                this.IsStarted = false;
            }
            if (OnStop != null)
            {
                this.OnStop(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Send message to pipe
        /// </summary>
        /// <param name="message">message object of type PipeMessage</param>
        /// <returns>
        /// Task result.
        /// </returns>
        public Task<TaskResult> SendMessage(PipeMessage message)
        {
            // The whole PipeMessage is serialized to JSON; the receiver deserializes it again
            // through MessageReceivedEventArgs.PipeMessage.
            var content = new JavaScriptSerializer().Serialize(message);
            return this.SendMessage(content);
        }

        /// <summary>
        /// Send message to pipe
        /// </summary>
        /// <param name="message">message object of type string</param>
        /// <returns>
        /// Task result.
        /// </returns>
        private Task<TaskResult> SendMessage(string message)
        {
            var taskCompletionSource = new TaskCompletionSource<TaskResult>();
            if (_pipeClient.IsConnected)
            {
                var messageByteArray = Encoding.UTF8.GetBytes(message);
                // Each BeginWrite sends one pipe message, which lets the reader split the incoming
                // stream at IsMessageComplete.
                _pipeClient.BeginWrite(messageByteArray, 0, messageByteArray.Length, asyncResult =>
                    {
                        try
                        {
                            taskCompletionSource.SetResult(this.EndWriteCallback(asyncResult));
                        }
                        catch (Exception exception)
                        {
                            taskCompletionSource.SetException(exception);
                        }
                    }, null);
            }
            else
            {
                _log.Critical("Launcher server cannot send message, pipe is not connected");
                // This throws synchronously instead of returning a faulted task, so callers must
                // catch IOException as well as awaiting the result.
                throw new IOException("pipe is not connected");
            }

            return taskCompletionSource.Task;
        }

        /// <summary>
        /// The result of the pipe write operation
        /// </summary>
        /// <param name="asyncResult">
        /// The asyncResult of typeAsyncResult
        /// </param>
        private TaskResult EndWriteCallback(IAsyncResult asyncResult)
        {
            this._pipeClient.EndWrite(asyncResult);
            // Flush runs after EndWrite so the bytes are pushed to the server before the task is
            // marked successful.
            this._pipeClient.Flush();
            return new TaskResult
            {
                IsSuccess = true
            };
        }

        #endregion

        #region Methods

        /// <summary>
        /// Invokes receive message callback 
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        private void BeginRead(PipMessageReadInfo info)
        {
            try
            {
                // Message read mode is only valid once connected, which is why it is set here
                // rather than in the constructor.
                if (this._pipeClient.ReadMode != PipeTransmissionMode.Message)
                {
                    this._pipeClient.ReadMode = PipeTransmissionMode.Message;
                }

                // This always reads at most BufferSize bytes, so the buffer in info must be at
                // least 2048 bytes long.
                this._pipeClient.BeginRead(info.Buffer, 0, BufferSize, this.EndReadCallback, info);
            }
            catch (Exception exception)
            {
                _log.Critical(exception.Message);
                throw;
            }
        }

        /// <summary>
        /// To process the end read operation from remote process
        /// </summary>
        /// <param name="result">
        /// The result of type IAsyncResult
        /// </param>
        private void EndReadCallback(IAsyncResult result)
        {
            // A result of zero bytes means the server closed its end or Stop closed this one.
            int bytesRead;
            try
            {
                bytesRead = this._pipeClient.EndRead(result);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (IOException)
            {
                bytesRead = 0;
            }

            // If 0 bytes have been read exit loop and close the pipe.
            if (bytesRead > 0)
            {
                var info = (PipMessageReadInfo)result.AsyncState;
                // Each 2048-byte chunk is decoded through one decoder, so a multi-byte UTF-8
                // character split across two chunks is kept until its remaining bytes arrive.
                bool isComplete = this._pipeClient.IsMessageComplete;
                var chars = new char[this._decoder.GetCharCount(info.Buffer, 0, bytesRead, isComplete)];
                this._decoder.GetChars(info.Buffer, 0, bytesRead, chars, 0, isComplete);
                info.StringBuilder.Append(chars);

                // If more data to be read continue reading the pipe
                if (!this._pipeClient.IsMessageComplete)
                {
                    // The same info is reused so that chunks accumulate in one StringBuilder until
                    // the message is complete.
                    this.BeginRead(info);

                    // Exit current reading task we will be back again.
                    return;
                }
                
                // Normalize and trim the end of the received string.
                string message = info.StringBuilder.ToString().TrimEnd('\0');

                // Else the message is complete so call off the event with complete message.
                try
                {
                    this.OnMessageReceived(message);
                }
                catch (Exception exception)
                {
                    _log.Critical(exception.Message);
                }

                // After firing event restart the pipe and receiving process.
                this.BeginRead(new PipMessageReadInfo(BufferSize));

                // Exit the reading thread.
                return;
            }
            
            // Only stop pipe if stop operation was not invoked manually.
            if (!this._isStopping)
            {
                // The check is repeated inside the lock so that only one of several racing
                // callbacks runs Stop.
                lock (this._lockingObject)
                {
                    // lock block again to check property state
                    if (!this._isStopping)
                    {
                        // There are no more bytes to read from the other process.
                        this.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// To invoke event on message receive from pipe
        /// </summary>
        /// <param name="message">The message.</param>
        private void OnMessageReceived(string message)
        {
            var args = new MessageReceivedEventArgs
            {
                Message = message
            };

            // Reading PipeMessage parses the JSON here, so malformed text throws on the read
            // thread, and an empty message gives a null PipeMessage.
            if (this.MessageReceivedEvent != null && args.PipeMessage.ClientId == this.ClientId)
            {
                this.MessageReceivedEvent(this, args);
            }
        }
        #endregion
        #region IDisposable pattern implementation

        /// <summary>
        /// close the readers and streams then dispose resource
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
        /// A value indicating whether or not the class is disposing
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Stop may already have disposed the stream; disposing a stream twice has no further
            // effect.
            if (this._pipeClient != null)
            {
                this._pipeClient.Dispose();
            }
        }
        #endregion
    }
}
