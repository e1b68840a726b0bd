namespace update.Lib.Web.Wamp.Messages
{
    using Extensions;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Defines the <see cref="PublishedMessage" />
    /// </summary>
    public class PublishedMessage : WampRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PublishedMessage"/> class.
        /// </summary>
        public PublishedMessage()
            : base()
        {
            // Publication is the identifier assigned to the publish request, sent back with the
            // same Request id.
            this.MessageType = MessageType.Published;
        }

        /// <summary>
        /// Gets or sets the publication.
        /// </summary>
        /// <value>The publication.</value>
        public WampId Publication { get; set; }
    }
}
