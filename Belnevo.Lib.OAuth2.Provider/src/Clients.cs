using System.Collections.Generic;
using Belnevo.Lib.OAuth2.Contract;

namespace Belnevo.Lib.OAuth2.Provider
{
    /// <summary>
    /// The registered clients. "crm.web" is the web client: its secret is what the web session
    /// hands out, CryptoProvider.CreateHash of the day's launcher request text, and the stored
    /// value is the hash of that.
    /// </summary>
    public static class Clients
    {
        public static Client Get(string clientId)
        {
            if (clientId != "crm.web")
            {
                return null;
            }

            string secret = CryptoProvider.CreateHash(string.Format("BELNEVO-LAUNCHER-AUTHORIZATION-REQUEST-{0}", CryptoProvider.GetSecretDate()));
            return new Client
            {
                ClientId = "crm.web",
                ClientName = "CRM web",
                ClientNumber = 1,
                Enabled = true,
                Secrets = new List<Secret> { new Secret(CryptoProvider.CreateHash(secret)) }
            };
        }
    }
}
