/*
 * Wraps a WebSocket connection as a WAMP connection: Send(IWampMessage) serializes with the
 * assigned Serializer, logs the JSON at debug level, and passes the text to the virtual
 * Send(string), which writes to the socket. Derived classes raise OnOpen and OnClose through the
 * protected helpers.
 */
using System;
using update.Lib.Logging;
using update.Lib.Web.Wamp.Messages;

namespace update.Lib.Web.Wamp
{
    public class WampConnectionBase : IWampConnection
    {
        /// <summary>
        /// Set by the constructor; every send and close goes through it.
        /// </summary>
        protected IWampWebSocketConnection WebSocket;

        public WampConnectionBase(IWampWebSocketConnection webSocket)
        {
            WebSocket = webSocket;
        }

        #region IWampConnection Members

        /// <summary>
        ///     WampServer is handling it and passes it back to the IWampConnection
        /// </summary>
        public WampId Id { get; protected set; }

        public string WebIdentifierId { get; set; }
        

        public IWampMessageSerializer Serializer { get; set; }

        public Action<IWampConnection> OnOpen { get; set; }

        public Action<IWampConnection> OnClose { get; set; }

        public Action<IWampConnection, MessageType, string> OnMessage { get; set; }

        public virtual void Send(string message)
        {
            WebSocket.Send(message);
        }

        public void Close()
        {
            WebSocket.Close();
        }

        /// <summary>
        /// Serializer must be assigned first; routing through the virtual overload lets a subclass
        /// change how the text is sent.
        /// </summary>
        public void Send(IWampMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            var jsonMessage = Serializer.Serialize(message);
            var log = Log.Current;
            if (log.IsLogged(LogFacilities.Wamp, LogLevel.Debug))
            {
                log.DebugFormat(LogFacilities.Wamp, "==> {0}{1}", message.MessageType.ToString().ToUpperInvariant(), jsonMessage);
            }
            Send(jsonMessage);
        }

        #endregion
      
        /// <summary>
        /// Either callback may be unset, and then nothing happens.
        /// </summary>
        protected void OnWebSocketOpen()
        {
            if (OnOpen != null)
            {
                OnOpen(this);
            }
        }

        protected void OnWebSocketClose()
        {
            if (OnClose != null)
            {
                OnClose(this);
            }
        }

     
    }
}
