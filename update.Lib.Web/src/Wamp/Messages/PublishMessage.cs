namespace update.Lib.Web.Wamp.Messages
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Defines the <see cref="PublishMessage" />
    /// </summary>
    public class PublishMessage : WampRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PublishMessage"/> class.
        /// </summary>
        public PublishMessage()
            : base()
        {
            // Options may be null. Acknowledge asks for a Published reply. Eligible and Exclude
            // are lists of WampId values.
            this.MessageType = MessageType.Publish;
        }

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        /// <value>The options.</value>
        public PublishOptions Options { get; set; }

        /// <summary>
        /// Gets or sets the topic.
        /// </summary>
        /// <value>The topic.</value>
        public string Topic { get; set; }

        /// <summary>
        /// Gets or sets the arguments.
        /// </summary>
        /// <value>The arguments.</value>
        public object[] Arguments { get; set; }

        /// <summary>
        /// Gets or sets the arguments kw.
        /// </summary>
        /// <value>The arguments kw.</value>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId="Kw", Justification="Naming from the WAMP specification")]
        public IDictionary<string, object> ArgumentsKw { get; set; }
    }
}
