/*
 * Bundles tokens, handshake signature and payload for IOAuth2Provider access, expiry and refresh
 * calls.
 */
namespace Belnevo.Lib.OAuth2.Contract
{
    public class AccessRequest
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public string HandshakeSignature { get; set; }
        public string RequestData { get; set; }
    }
}
