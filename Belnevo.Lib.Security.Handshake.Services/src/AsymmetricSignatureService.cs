/*
 * Produces and checks RSA signatures over the UTF-8 bytes of a string, hashing with SHA-256 and
 * carrying the signature as Base64. SignMessage needs the certificate's private key, while
 * VerifyMessageSignature uses only its public key, so both sides must use the same text encoding
 * and hash for a check to pass.
 */
#region Using Directives

using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Belnevo.Lib.Security.Handshake.Contract;

#endregion

namespace Belnevo.Lib.Security.Handshake.Services
{
    public class AsymmetricSignatureService : IAsymmetricSignatureService
    {
        public string SignMessage(string message, X509Certificate2 certificate)
        {
            if (!certificate.HasPrivateKey)
            {
                throw new CryptographicHandshakeException(string.Format("Provided certificate {0} does not contain private key", certificate.FriendlyName));
            }

            // To generate signature, SDK uses private key of service provider (because it has it), other party
            // (in this this case service) verifies it with public key of service provider.
            RSACryptoServiceProvider serviceProviderPrivateKey = (RSACryptoServiceProvider)certificate.PrivateKey;
            {
                using (SHA256 hasher = SHA256.Create())
                {
                    // For a 2048-bit key the signature is 256 bytes, which Base64 turns into 344
                    // characters.
                    return Convert.ToBase64String(serviceProviderPrivateKey.SignData(Encoding.UTF8.GetBytes(message), hasher));
                }
            }
        }
        public bool VerifyMessageSignature(string message, string signature, X509Certificate2 certificate)
        {
            RSACryptoServiceProvider publicKey = (RSACryptoServiceProvider)certificate.PublicKey.Key;
            {
                using (SHA256 hasher = SHA256.Create())
                {
                    // A signature that is not valid Base64 throws FormatException here instead of
                    // returning false.
                    return publicKey.VerifyData(Encoding.UTF8.GetBytes(message),
                        hasher,
                        Convert.FromBase64String(signature));
                }
            }
        }
    }
}
