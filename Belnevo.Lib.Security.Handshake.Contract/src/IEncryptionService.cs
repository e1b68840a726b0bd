using System.Security.Cryptography.X509Certificates;

namespace Belnevo.Lib.Security.Handshake.Contract
{
    /// <summary>
    /// Represents a service that can encrypt ordinary text (plain text or secret data)
    /// using asymmetric encryption algorithms and an X509 certificate as its input.
    /// </summary>
    public interface IEncryptionService
    {
        /// <summary>
        /// Uses an asymmetric encryption algorithm to encrypt secret data using the
        /// public key part of an X509 certificate.
        /// </summary>
        /// <param name="secretData">The data that should be encrypted.</param>
        /// <param name="certificate">The certificate that contains the public key that
        /// should be used to encrypt the plain text.</param>
        /// <returns>Base64-encoded string containing the binary encrypted data.</returns>
        string Encrypt(string secretData, X509Certificate2 certificate);
    }
}
