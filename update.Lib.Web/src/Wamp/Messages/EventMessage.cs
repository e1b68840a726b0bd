namespace update.Lib.Web.Wamp.Messages
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Defines the <see cref="EventMessage" />
    /// </summary>
    public class EventMessage : WampMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventMessage"/> class.
        /// </summary>
        public EventMessage()
        {
            // This type derives from WampMessage, not WampRequestMessage, so it carries no Request
            // id. It is identified by Subscription and Publication.
            this.MessageType = MessageType.Event;
        }

        /// <summary>
        /// Gets or sets the subscription.
        /// </summary>
        /// <value>The subscription.</value>
        public WampId Subscription { get; set; }

        /// <summary>
        /// Gets or sets the publication.
        /// </summary>
        /// <value>The publication.</value>
        public WampId Publication { get; set; }

        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        /// <value>The details.</value>
        public object Details { get; set; }

        /// <summary>
        /// Gets or sets the arguments.
        /// </summary>
        /// <value>The arguments.</value>
        public IList<object> Arguments { get; set; }

        /// <summary>
        /// Gets or sets the arguments kw.
        /// </summary>
        /// <value>The arguments kw.</value>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Kw", Justification = "Naming from the WAMP specification")]
        public IDictionary<string, object> ArgumentsKw { get; set; }
    }
}
