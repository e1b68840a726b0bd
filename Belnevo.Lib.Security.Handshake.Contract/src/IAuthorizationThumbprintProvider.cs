/*
 * Supplies an authorization thumbprint and reports whether a handshake is required.
 */
namespace Belnevo.Lib.Security.Handshake.Contract
{
    public interface IAuthorizationThumbprintProvider
    {
        string GetAuthorizationThumbprint();
        bool IsHandshakeRequired();
    }
}
