namespace Belnevo.Lib.Security.Handshake.Contract
{
    /// <summary>
    /// Represents a service that can sign HTTP request data using 
    /// a symmetric key shared with a cryptographic handshake.
    /// </summary>
    public interface IRequestSignatureService
    {
        /// <summary>
        /// Signs HTTP request data using a handshake secret. The
        /// signature contains a hashed message authentication
        /// code (HMAC).
        /// </summary>
        /// <param name="requestData">The HTTP request data to sign.</param>
        /// <param name="handshakeSecret">The secret shared as part of an
        /// established cryptographic handshake.</param>
        /// <returns>A Base64-encoded signature string.</returns>
        string SignRequest(string requestData, string handshakeSecret);
        /// <summary>
        /// Verifies whether or not the specified signature data was created using
        /// the specified request data and shared handshake secret as its input.
        /// </summary>
        /// <param name="requestData">The HTTP request data to use to verify the
        /// validity of the signature data.</param>
        /// <param name="requestSignature">The signture data that should be verified.</param>
        /// <param name="handshakeSecret">The secret shared as part of an established
        /// cryptographic handshake.</param>
        /// <returns>True, if the specified signature data was created using the
        /// specified request data and secret as its input.</returns>
        bool Verify(string requestData, string requestSignature, string handshakeSecret);
    }
}
