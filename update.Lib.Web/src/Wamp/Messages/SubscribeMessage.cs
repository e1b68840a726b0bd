namespace update.Lib.Web.Wamp.Messages
{
    /// <summary>
    /// Defines the <see cref="SubscribeMessage" />
    /// </summary>
    public class SubscribeMessage : WampRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SubscribeMessage"/> class.
        /// </summary>
        public SubscribeMessage()
            : base()
        {
            // SubscribeOptions has no members, so Options only carries the slot for the protocol
            // field.
            this.MessageType = MessageType.Subscribe;
        }

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        /// <value>The options.</value>
        public SubscribeOptions Options { get; set; }

        /// <summary>
        /// Gets or sets the topic.
        /// </summary>
        /// <value>The topic.</value>
        public string Topic { get; set; }
    }
}
