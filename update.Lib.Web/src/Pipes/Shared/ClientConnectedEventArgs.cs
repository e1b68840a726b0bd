namespace update.Lib.Web.Pipes.Shared
{
    using System;

    /// <summary>
    /// EventArgs for client connect.
    /// </summary>
    public class ClientConnectedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets client id that connected.
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Gets or sets Internal Pipe server id that connected client.
        /// </summary>
        public string InternalServerId { get; set; }
    }
}
