/*
 * Contract for a text WebSocket connection: Send and Close act on it, and consumers assign OnOpen,
 * OnClose and OnMessage.
 */
using System;
using update.Lib.Web.Pipes;

namespace update.Lib.Web.Pipes.Contracts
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
