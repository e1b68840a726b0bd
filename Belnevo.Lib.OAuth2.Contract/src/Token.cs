namespace Belnevo.Lib.OAuth2.Contract
{
    /// <summary>
    /// Access and refresh token pair handed to a client.
    /// </summary>
    public class Token
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public int ExpiresIn { get; set; }
        public string TokenType { get; set; }
        public string EncryptedHandshakeSecret { get; set; }
    }
}
