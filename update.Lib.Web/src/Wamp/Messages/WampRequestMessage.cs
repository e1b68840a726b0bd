namespace update.Lib.Web.Wamp.Messages
{
    /// <summary>
    /// Defines the <see cref="WampRequestMessage" />
    /// </summary>
    public class WampRequestMessage : WampMessage
    {
        /// <summary>
        /// Gets or sets the request.
        /// </summary>
        /// <value>The request.</value>
        public WampId Request { get; set; }
    }
}
