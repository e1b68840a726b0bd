namespace update.Lib.Web.Wamp.Messages
{
    /// <summary>
    /// Defines the <see cref="WampMessage" />
    /// </summary>
    public class WampMessage : IWampMessage
    {
        /// <summary>
        /// Gets the message type.
        /// </summary>
        /// <value>The type of the message.</value>
        public MessageType MessageType { get; protected set; }
    }
}
