/*
 * Mirrors the X509Store members Certificates, Open and Close behind an interface.
 */
using System.Security.Cryptography.X509Certificates;

namespace Belnevo.Lib.Security.Handshake.Contract
{
    public interface IX509StoreProxy
    {
        X509Certificate2Collection Certificates { get; }
        void Open(OpenFlags openFlags);
        void Close();
    }
}
