/*
 * Hands out store proxies that forward Open, Close and Certificates to a real X509Store, so
 * callers such as the certificate lookup depend on an interface instead of the store itself.
 */
#region Using Directives

using System.Security.Cryptography.X509Certificates;
using Belnevo.Lib.Security.Handshake.Contract;

#endregion

namespace Belnevo.Lib.Security.Handshake.Services
{
    public class X509StoreProvider : IX509StoreProvider
    {
        public IX509StoreProxy Create(StoreName storeName, StoreLocation storeLocation)
        {
            // Each call builds a new, unopened store; callers must Open it before reading
            // Certificates and Close it afterwards.
            return new X509StoreProxy(new X509Store(storeName, storeLocation));
        }

        private class X509StoreProxy : IX509StoreProxy
        {
            private readonly X509Store _x509Store;

            public X509StoreProxy(X509Store x509Store)
            {
                _x509Store = x509Store;
            }

            public X509Certificate2Collection Certificates
            {
                get
                {
                    return _x509Store.Certificates;
                }
            }
            
            public void Close()
            {
                _x509Store.Close();
            }

            public void Open(OpenFlags openFlags)
            {
                _x509Store.Open(openFlags);
            }
        }
    }
}
