/*
 * Declares a lookup returning the X509 certificate matching a thumbprint string.
 */
using System.Security.Cryptography.X509Certificates;

namespace Belnevo.Lib.Security.Handshake.Contract
{
    public interface ICertificateProvider
    {
        X509Certificate2 GetCertificateByThumbprint(string certificateThumbprint);
    }
}
