/*
 * Adapts a WAMP web socket into a session connection. The constructor gives it a fresh session id
 * and hooks the socket's open, close and message callbacks. Each incoming text frame has its
 * message type parsed, is logged at debug level, and is then forwarded with that type to the
 * OnMessage handler.
 */
using System;
using System.Globalization;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Web.Wamp.Messages;

namespace update.Lib.Web.Wamp
{
    internal class WampConnection : WampConnectionBase
    {
        public WampConnection([NotNull] IWampWebSocketConnection webSocket) : base(webSocket)
        {
            if (webSocket == null) {
                throw new ArgumentNullException("webSocket");
            }
                 
            // Session ids come from a shared counter, so each new connection takes the next value
            // in sequence, wrapping at 2^21.
            Id = WampIdFactory.CreateSessionId();

            WebSocket = webSocket;

            webSocket.OnOpen = OnWebSocketOpen;

            webSocket.OnClose = OnWebSocketClose;

            webSocket.OnMessage = OnWebSocketMessage;
        }

        private void OnWebSocketMessage(string message)
        {
            MessageType messageType;

            try {

                messageType = Serializer.DeserializeType(message);
           
            } catch (Exception ex) {

                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to deserialize WAMP message type from '{0}'.", message.Ellipses(256)), ex);
            }

            var log = Log.Current;

            // The level check avoids building the upper-cased type name and the format string when
            // debug logging is off.
            if (log.IsLogged(LogFacilities.Wamp, LogLevel.Debug)) {

                log.DebugFormat(LogFacilities.Wamp, "<== {0}{1}", messageType.ToString().ToUpperInvariant(), message);
            }

            // Only WampException failures are logged here. The bare throw rethrows them with their
            // original stack, and any other exception passes through unlogged.
            try {

                if (OnMessage != null) {
                
                    OnMessage(this, messageType, message);
                }

            } catch (WampException ex) {

                Log.Current.Error(LogFacilities.Wamp, string.Format(CultureInfo.InvariantCulture, "Failed to handle {0} message '{1}'.", messageType.ToString().ToUpperInvariant(), message.Ellipses(256)), ex);

                throw;
            }
        }
    }
}
