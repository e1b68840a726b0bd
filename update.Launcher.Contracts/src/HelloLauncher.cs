using System;
using JetBrains.Annotations;

namespace update.Launcher.Contracts
{
    /// <summary>
    /// Message with launcher information sent to the client when they connect.
    /// </summary>
    [PublicAPI]
    public class HelloLauncher
    {
        /// <summary>
        /// Gets or sets the name of the launcher.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the URL of the launcher.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the version of the launcher.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the API version of the launcher.
        /// </summary>
        public int ApiVersion { get; set; }

        /// <summary>
        /// Gets or sets the full user-agent for this launcher.
        /// </summary>
        public string UserAgent { get; set; }
    }
}
