namespace update.Lib.Web.Wamp.Messages
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System;

    /// <summary>
    /// Defines the <see cref="WelcomeMessage" />
    /// </summary>
    public class WelcomeMessage : WampMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WelcomeMessage"/> class.
        /// </summary>
        public WelcomeMessage()
            : base()
        {
            this.MessageType = MessageType.Welcome;
            // Details keys are compared ordinally. The setter is internal, so outside code can
            // change the contents but cannot replace the dictionary.
            this.Details = new Dictionary<string, object>(StringComparer.Ordinal);
        }

        /// <summary>
        /// Gets or sets the session.
        /// </summary>
        /// <value>The session.</value>
        public WampId Session { get; set; }

        /// <summary>
        /// Gets the details.
        /// </summary>
        /// <value>The details.</value>
        public IDictionary<string, object> Details
        {
            get;
            internal set;
        }
    }
}
