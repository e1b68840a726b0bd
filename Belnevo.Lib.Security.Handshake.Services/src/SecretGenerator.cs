/*
 * Creates a random secret from 32 bytes of a cryptographic random number generator, returned as
 * Base64.
 */
#region Using Directives

using System;
using System.Security.Cryptography;
using Belnevo.Lib.Security.Handshake.Contract;

#endregion

namespace Belnevo.Lib.Security.Handshake.Services
{
    public class SecretGenerator : ISecretGenerator
    {
        public string CreateRandomSecret()
        {
            string result;
            using (RandomNumberGenerator rng = new RNGCryptoServiceProvider())
            {
                byte[] randomData = new byte[32];
                rng.GetBytes(randomData);
                // 32 bytes encode to 44 Base64 characters ending in one '='.
                result = Convert.ToBase64String(randomData);
            }
            return result;
        }
    }
}
