namespace update.Lib.Web.Wamp.Messages
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines the <see cref="PublishOptions" />
    /// </summary>
    public class PublishOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether [acknowledge].
        /// </summary>
        /// <value><c>true</c> if acknowledge; otherwise, <c>false</c>.</value>
        public bool Acknowledge { get; set; }

        /// <summary>
        /// Gets or sets the eligible.
        /// </summary>
        /// <value>The eligible.</value>
        public IList<WampId> Eligible { get; set; }

        /// <summary>
        /// Gets or sets the exclude.
        /// </summary>
        /// <value>The exclude.</value>
        public IList<WampId> Exclude { get; set; }
    }
}
