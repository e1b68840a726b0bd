namespace update.Lib.Web.Wamp.Messages
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Defines the <see cref="ResultMessage" />
    /// </summary>
    public class ResultMessage : WampRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultMessage"/> class.
        /// </summary>
        public ResultMessage()
        {
            // When the procedure returns a value, MethodInvoker puts it as the single element of
            // Arguments. For void procedures Arguments stays null.
            this.MessageType = MessageType.Result;
        }

        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        /// <value>The details.</value>
        public object Details { get; set; }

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
