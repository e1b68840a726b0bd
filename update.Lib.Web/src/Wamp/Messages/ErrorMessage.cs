namespace update.Lib.Web.Wamp.Messages
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Defines the <see cref="ErrorMessage" />
    /// </summary>
    public class ErrorMessage : WampRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorMessage"/> class.
        /// </summary>
        public ErrorMessage()
        {
            // Error replies go through WampTools.ToErrorMessage, which sets RequestMessageType and
            // Request so the caller can match the error to its original request.
            this.MessageType = MessageType.Error;
        }

        /// <summary>
        /// Gets or sets the <see cref="RequestMessageType"/>.
        /// </summary>
        /// <value>The type of the request message.</value>
        public MessageType RequestMessageType { get; set; }

        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        /// <value>The details.</value>
        public object Details { get; set; }

        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>The error.</value>
        public string Error { get; set; }

        /// <summary>
        /// Gets or sets the arguments.
        /// </summary>
        /// <value>The arguments.</value>
        public object[] Arguments { get; set; }

        /// <summary>
        /// Gets or sets the arguments kw.
        /// </summary>
        /// <value>The arguments kw.</value>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Kw")]
        public IDictionary<string, object> ArgumentsKw { get; set; }
    }
}
