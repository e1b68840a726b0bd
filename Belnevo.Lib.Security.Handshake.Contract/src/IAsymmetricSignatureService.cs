using System.Security.Cryptography.X509Certificates;

namespace Belnevo.Lib.Security.Handshake.Contract
{
    /// <summary>
    /// Represents a service that can sign messages and verify their signatures
    /// using asymmetric algorithms for signing and signature verification.
    /// </summary>
    public interface IAsymmetricSignatureService
    {
        /// <summary>
        /// Signs an input message using the private key associated with the specified
        /// X509 certificate as the input.
        /// </summary>
        /// <param name="message">The input message that should be signed.</param>
        /// <param name="certificate">The certificate that contains the private key that should be used to create the signature.</param>
        /// <returns>A Base64-encoded string containing the binary signature data.</returns>
        string SignMessage(string message, X509Certificate2 certificate);
        /// <summary>
        /// Verifies whether or not the specified binary signature data was created using the specified X509 certificate
        /// as the input.
        /// </summary>
        /// <param name="message">The input message that should be used to verify the signature data.</param>
        /// <param name="signature">A Base64-encoded string containing the binary signature data.</param>
        /// <param name="certificate">The certificate that was presumably used to create the binary signature data.
        /// It needs to contain the public key that should be used to verify the signature data.</param>
        /// <returns>True, if the signature data was created using the specified certificate, false otherwise.</returns>
        bool VerifyMessageSignature(string message, string signature, X509Certificate2 certificate);
    }
}
