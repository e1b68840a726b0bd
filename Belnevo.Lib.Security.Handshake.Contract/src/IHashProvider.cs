namespace Belnevo.Lib.Security.Handshake.Contract
{
    /// <summary>
    /// Represents a provider that can create fixed-size hash values
    /// for the specified input data.
    /// </summary>
    public interface IHashProvider
    {
        /// <summary>
        /// Creates a fixed-sized hash value for the specified input data.
        /// </summary>
        /// <param name="data">The input data that should be used
        /// to create the hash.</param>
        /// <returns>A hex-encoded string containing the calculated hash value.</returns>
        string CreateHash(string data);
    }
}
