namespace update.Lib.Web.Wamp.Messages
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System;

    /// <summary>
    /// Defines the <see cref="AbortMessage" />
    /// </summary>
    public class AbortMessage : WampMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AbortMessage"/> class.
        /// </summary>
        public AbortMessage()
            : base()
        {
            this.MessageType = MessageType.Abort;
            // Details keys are compared ordinally, so lookups are case-sensitive.
            this.Details = new Dictionary<string, object>(StringComparer.Ordinal);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AbortMessage"/> class.
        /// </summary>
        /// <param name="messageType">Type of the message.</param>
        public AbortMessage(MessageType messageType)
            : base()
        {
            // This constructor lets the caller set any message type, not only Abort.
            this.MessageType = messageType;
            this.Details = new Dictionary<string, object>(StringComparer.Ordinal);
        }

        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        /// <value>The details.</value>
        public IDictionary<string, object> Details { get; set; }

        /// <summary>
        /// Gets or sets the reason.
        /// </summary>
        /// <value>The reason.</value>
        public string Reason { get; set; }
    }
}
