using System.Collections.Generic;

namespace Belnevo.Lib.OAuth2.Contract
{
    /// <summary>
    /// A registered application; ClientNumber is also the value that TokenData carries.
    /// </summary>
    public class Client
    {
        public string ClientId { get; set; }

        public string ClientName { get; set; }
        public long ClientNumber { get; set; }
        public bool Enabled { get; set; }

        /// <summary>
        /// A client can hold several secrets, each with its own optional expiration.
        /// </summary>
        public List<Secret> Secrets { get; set; }

        /// <summary>
        /// Gets or sets the allowed scopes.
        /// </summary>
        /// <value>
        /// The allowed scopes.
        /// </value>
        public List<string> AllowedScopes { get; set; }
    }
}
