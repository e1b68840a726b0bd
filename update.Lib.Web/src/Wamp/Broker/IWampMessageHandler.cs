using System.Collections.Generic;
using update.Lib.Web.Wamp.Messages;

namespace update.Lib.Web.Wamp.Broker
{
    /// <summary>
    /// Represents a message handler.
    /// </summary>
    public interface IWampMessageHandler
    {
        /// <summary>
        /// The message types sensitive to this handler instance.
        /// </summary>
        ISet<MessageType> MessageTypes { get; }

        /// <summary>
        /// Is called each time a message, containing any message type contained in <see cref="MessageTypes"/>, is received.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="messageType"></param>
        /// <param name="rawMessage"></param>
        void OnMessage(IWampConnection connection, MessageType messageType, string rawMessage);
    }
}
