namespace update.Lib.Web.Wamp.Messages
{
    /// <summary>
    /// Defines the <see cref="UnsubscribedMessage" />
    /// </summary>
    public class UnsubscribedMessage : WampRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnsubscribedMessage"/>  class.
        /// </summary>
        public UnsubscribedMessage()
            : base()
        {
            // This message carries only the Request id of the unsubscribe it answers.
            this.MessageType = MessageType.Unsubscribed;
        }
    }
}
