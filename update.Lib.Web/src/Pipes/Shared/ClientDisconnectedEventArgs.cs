namespace update.Lib.Web.Pipes.Shared
{
    using System;

    /// <summary>
    /// Arguments for client disconnect.
    /// </summary>
    public class ClientDisconnectedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets client Id.
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Gets or sets Internal Pipe Server Id.
        /// </summary>
        public string InternalServerId { get; set; }
    }
}
