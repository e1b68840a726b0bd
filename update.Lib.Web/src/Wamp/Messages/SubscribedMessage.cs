namespace update.Lib.Web.Wamp.Messages
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Defines the <see cref="SubscribedMessage" />
    /// </summary>
    public class SubscribedMessage : WampRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SubscribedMessage"/>  class.
        /// </summary>
        public SubscribedMessage()
            : base()
        {
            // Subscription is the id the client must later give in UnsubscribeMessage.
            this.MessageType = MessageType.Subscribed;
        }

        /// <summary>
        /// Gets or sets the subscription.
        /// </summary>
        /// <value>The subscription.</value>
        public WampId Subscription { get; set; }
    }
}
