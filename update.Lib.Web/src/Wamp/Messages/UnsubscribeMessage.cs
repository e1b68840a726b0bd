namespace update.Lib.Web.Wamp.Messages
{
    /// <summary>
    /// Defines the <see cref="UnsubscribeMessage" />
    /// </summary>
    public class UnsubscribeMessage : WampRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnsubscribeMessage"/>  class.
        /// </summary>
        public UnsubscribeMessage()
            : base()
        {
            // Subscription is the id returned earlier in SubscribedMessage.
            this.MessageType = MessageType.Unsubscribe;
        }

        /// <summary>
        /// Gets or sets the subscription.
        /// </summary>
        /// <value>The subscription.</value>
        public WampId Subscription { get; set; }
    }
}
