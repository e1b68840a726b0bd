namespace update.Lib.Web.Wamp.Messages
{
    /// <summary>
    /// Defines the <see cref="GoodbyeMessage" />
    /// </summary>
    public class GoodbyeMessage : WampMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GoodbyeMessage"/> class.
        /// </summary>
        public GoodbyeMessage()
            : base()
        {
            // Details and Reason start out null, unlike Abort, which creates an empty Details
            // dictionary.
            this.MessageType = MessageType.Goodbye;
        }

        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        /// <value>The details.</value>
        public object Details
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the reason.
        /// </summary>
        /// <value>The reason.</value>
        public string Reason
        {
            get;
            set;
        }
    }
}
