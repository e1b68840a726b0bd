using System;
using update.Lib.Web.Wamp.Messages;

namespace update.Lib.Web.Wamp
{
    /// <summary>
    /// Represents a client connection.
    /// </summary>
    public interface IWampConnection
    {
        /// <summary>
        /// Unique session identifier.
        /// </summary>
        WampId Id { get; }

        /// <summary>
        /// Gets or sets device specific id.
        /// </summary>
        string WebIdentifierId { get; set; }

        /// <summary>
        /// Action to be called when the connection is open.
        /// </summary>
        Action<IWampConnection> OnOpen { get; set; }

        /// <summary>
        /// Action to be called when the connection is closed.
        /// </summary>
        Action<IWampConnection> OnClose { get; set; }

        /// <summary>
        /// Action to be called when a raw message is received.
        /// </summary>
        Action<IWampConnection, MessageType, string> OnMessage { get; set; }

        /// <summary>
        /// Sends a message through the connection.
        /// </summary>
        /// <param name="message">Message to send.</param>
        void Send(IWampMessage message);
    }
}
