using System.Security.Cryptography.X509Certificates;

namespace Belnevo.Lib.Security.Handshake.Contract
{
    /// <summary>
    /// Represents a service that can decrypt ciphertext using a certificate's
    /// private key.
    /// </summary>
    public interface IDecryptionService
    {
        /// <summary>
        /// Decrypts the specified ciphertext (encrypted data) using 
        /// an X509 certificate as the input.
        /// </summary>
        /// <param name="encryptedData">A Base64-encoded string containing the binary encrypted data.</param>
        /// <param name="certificate">An X509 certificate that contains the private key.</param>
        string Decrypt(string encryptedData, X509Certificate2 certificate);
    }
}
