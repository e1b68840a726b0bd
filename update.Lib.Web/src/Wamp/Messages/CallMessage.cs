namespace update.Lib.Web.Wamp.Messages
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Defines the <see cref="CallMessage" />
    /// </summary>
    public class CallMessage : WampRequestMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CallMessage"/> class.
        /// </summary>
        public CallMessage()
        {
            // The dealer rejects a call when Options is null or has no access token, so callers
            // must set Options.
            this.MessageType = MessageType.Call;
        }

        /// <summary>
        /// Gets or sets the call options.
        /// </summary>
        /// <value>The options.</value>
        public CallOptions Options { get; set; }

        /// <summary>
        /// Gets or sets the procedure.
        /// </summary>
        /// <value>The procedure.</value>
        public string Procedure { get; set; }

        /// <summary>
        /// Gets or sets the arguments.
        /// </summary>
        /// <value>The arguments.</value>
        public object[] Arguments { get; set; }

        /// <summary>
        /// Gets or sets the raw arguments.
        /// </summary>
        /// <remarks>
        /// Used to recrate the [Arguments] data for operations like a signature check.
        /// </remarks>
        public string RawArguments { get; set; }

        /// <summary>
        /// Gets or sets the arguments kw.
        /// </summary>
        /// <value>The arguments kw.</value>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Kw")]
        public IDictionary<string, object> ArgumentsKw { get; set; }
    }
}
