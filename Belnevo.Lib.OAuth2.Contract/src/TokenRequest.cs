/*
 * Holds a client id and secret as plain settable strings.
 */
namespace Belnevo.Lib.OAuth2.Contract
{
    public class TokenRequest
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
    }
}
