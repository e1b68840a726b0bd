/*
 * Text WebSocket connection exposing its sub-protocol, with Send, Close and consumer-assigned
 * open, close and message callbacks.
 */
using System;

namespace update.Lib.Web.Wamp
{
    public interface IWampWebSocketConnection
    {
        IWampWebSocketConnectionInfo ConnectionInfo { get; }

        void Send(string message);

        void Close();

        Action OnOpen { get; set; }

        Action OnClose { get; set; }

        Action<string> OnMessage { get; set; }
    }

    public interface IWampWebSocketConnectionInfo
    {
        string SubProtocol { get; }
    }
}
