namespace update.Lib.Web.Wamp.Messages
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines the <see cref="HelloMessage" />
    /// </summary>
    public class HelloMessage : WampMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HelloMessage"/>  class.
        /// </summary>
        public HelloMessage()
            : base()
        {
            this.MessageType = MessageType.Hello;
            // This dictionary uses the default comparer, which for strings is ordinal, the same as
            // Welcome and Abort.
            this.Details = new Dictionary<string, object>();
        }

        /// <summary>
        /// Gets or sets the realm.
        /// </summary>
        /// <value>The realm.</value>
        public string Realm
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        /// <value>The details.</value>
        public IDictionary<string, object> Details
        {
            get;
            set;
        }
    }
}
