namespace Belnevo.Lib.Security.Handshake.Contract
{
    /// <summary>
    /// Produces the random secret that both sides later use to sign requests with an HMAC.
    /// </summary>
    public interface ISecretGenerator
    {
        /// <summary>
        /// Creates a random secret that can be shared as part
        /// of an established cryptographic handshake.
        /// </summary>
        /// <returns>The generated handshake secret.</returns>
        string CreateRandomSecret();
    }
}
