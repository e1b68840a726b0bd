/*
 * Adapts a named-pipe client to the WAMP connection interface. Start creates a PipeClient for this
 * application's identifier and wires its received, start and stop events to the OnMessage, OnOpen
 * and OnClose callbacks. Incoming messages with other client ids are ignored; the rest have their
 * WAMP type read by the serializer, are logged at Debug2 and handed to OnMessage. Outgoing WAMP
 * messages are serialised and wrapped in a PipeMessage stamped with the same identifier.
 */
using System;
using System.Globalization;

using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Settings;
using update.Lib.Web.Wamp;
using update.Lib.Web.Wamp.Messages;
using update.Lib.Web.Pipes.Shared;

namespace update.Lib.Web.Pipes
{
    public class PipeBrowserManagerConnection : IWampConnection, IDisposable
    {
        #region Properties
        public PipeClient PipeClient { get; private set; }
        #endregion

        #region Constructors
        public PipeBrowserManagerConnection()
        {
           // Each connection gets its own session id and JSON serializer when it is constructed,
           // before Start.
           this.Id = WampIdFactory.CreateSessionId();
           this.Serializer = new JsonMessageSerializer();
        }

        #region Implementation of IWampConnection

        public WampId Id { get; private set; }
        public string WebIdentifierId { get; set; }

        public IWampMessageSerializer Serializer { get; private set; }
        public Action<IWampConnection> OnOpen { get; set; }
        public Action<IWampConnection> OnClose { get; set; }
        public Action<IWampConnection, MessageType, string> OnMessage { get; set; }

        /// <summary>
        /// A type that can't be read is rethrown as ArgumentException, quoting up to 256 characters
        /// of the text. A WampException from the handler is logged and rethrown, while other
        /// exceptions pass through without being logged.
        /// </summary>
        private void PipeClientMessageReceivedEvent(object sender, MessageReceivedEventArgs e)
        {
            if (e.ClientId != ApplicationSettingsProvider.WebApplicationIdentifier)
            {
                return;
            }

            MessageType messageType;
            var message = e.PipeMessage.Message;

            try
            {
                messageType = this.Serializer.DeserializeType(message);
            }
            catch (Exception e2)
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, "Failed to deserialize WAMP message type from '{0}'.",
                        message.Ellipses(256)), e2);
            }

            var log = Log.Current;
            if (log.IsLogged(LogFacilities.Wamp, LogLevel.Debug2))
            {
                log.DebugFormat(LogFacilities.Wamp, "<== {0}{1}", messageType.ToString().ToUpperInvariant(),
                    message);
            }

            try
            {
                if (this.OnMessage != null)
                {
                    this.OnMessage(this, messageType, message);
                }
            }
            catch (WampException e1)
            {
               Log.Current.Error(LogFacilities.Wamp, string.Format(CultureInfo.InvariantCulture,
                    "Failed to handle {0} message '{1}'.", messageType.ToString().ToUpperInvariant(), message.Ellipses(256)),
                    e1);

                throw;
            }
        }

        /// <summary>
        /// Does nothing until Start has created PipeClient, and after Dispose.
        /// </summary>
        public void Send(string message)
        {
            if (this.PipeClient != null)
            {
                this.PipeClient.SendMessage(new PipeMessage()
                {
                    ClientId = ApplicationSettingsProvider.WebApplicationIdentifier,
                    Message = message
                });
            }
        }

        /// <summary>
        /// Handlers are attached before PipeClient.Start, so the start event already reaches
        /// OnOpen.
        /// </summary>
        public void Start()
        {
            this.PipeClient = new PipeClient("CRMWampServer", ApplicationSettingsProvider.WebApplicationIdentifier);
            this.PipeClient.MessageReceivedEvent += this.PipeClientMessageReceivedEvent;
            this.PipeClient.OnStart += OnPipeOpen;
            this.PipeClient.OnStop += OnPipeClose;
            this.PipeClient.Start();
        }

        /// <summary>
        /// Only a started client is stopped, and the client object is kept until Dispose.
        /// </summary>
        public void Close()
        {
            if (this.PipeClient != null && this.PipeClient.IsStarted)
            {
                this.PipeClient.Stop();
            }
        }

        /// <summary>
        /// Before sending, logs the upper-cased message type followed by the text, at Debug2 in the
        /// Wamp facility.
        /// </summary>
        public void Send(IWampMessage message)
        {
            if (this.PipeClient != null)
            {
                var messageText = this.Serializer.Serialize(message);
                var log = Log.Current;
                if (log.IsLogged(LogFacilities.Wamp, LogLevel.Debug2))
                {
                    log.DebugFormat(LogFacilities.Wamp, "==> {0}{1}",
                        message.MessageType.ToString().ToUpperInvariant(), messageText);
                }

                this.Send(messageText);
            }
        }

        #endregion

        private void OnPipeOpen(object sender, EventArgs e)
        {
            if (this.OnOpen != null)
            {
                this.OnOpen(this);
            }
        }

        private void OnPipeClose(object sender, EventArgs e)
        {
            if (this.OnClose != null)
            {
                this.OnClose(this);
            }
        }
        #endregion

        #region IDisposable region

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Close runs first, so a started client is stopped before it is disposed. PipeClient is
        /// then set to null, so later Send calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            this.Close();
            if(this.PipeClient != null)
            {
                this.PipeClient.Dispose();
            }
            this.PipeClient = null;
        }
        #endregion
    }
}
