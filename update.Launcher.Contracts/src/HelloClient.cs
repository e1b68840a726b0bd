using System;

namespace update.Launcher.Contracts
{
    /// <summary>
    /// Command sent by the client to the launcher when connection is established.
    /// </summary>
    public class HelloClient
    {
        /// <summary>
        /// Gets or sets the version of the client.
        /// </summary>
        public string Version { get; set; }
    }
}
