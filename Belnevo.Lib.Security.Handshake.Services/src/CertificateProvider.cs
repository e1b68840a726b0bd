/*
 * Looks up a certificate by thumbprint in the local machine's TrustedPeople store, going through
 * the store abstraction so the store can be substituted. Every failure, whether opening the store
 * or searching it, surfaces as CryptographicHandshakeException, and the store is always closed
 * once it has been created.
 */
#region Using Directives

using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Belnevo.Lib.Security.Handshake.Contract;

#endregion

namespace Belnevo.Lib.Security.Handshake.Services
{
    public class CertificateProvider : ICertificateProvider
    {
        private readonly IX509StoreProvider _x509StoreProvider;

        /// <summary>
        /// Networking requests certificate management services provider
        /// </summary>
        /// <param name="x509StoreProvider">Provides proxy to X.509 certificate stores</param>
        public CertificateProvider(IX509StoreProvider x509StoreProvider)
        {
            _x509StoreProvider = x509StoreProvider;
        }

        /// <summary>
        /// Provides certificate by its thumbprint
        /// </summary>
        /// <param name="certificateThumbprint">Thumbprint of certificate identity</param>
        /// <returns>Certificate with provided thumbprint</returns>
        /// <exception cref="CryptographicHandshakeException">
        /// If certificate cannot be accessed
        /// If provided certificate is not found locally
        /// </exception>
        public X509Certificate2 GetCertificateByThumbprint(string certificateThumbprint)
        {
            IX509StoreProxy trustedPeopleStore = null;
            X509Certificate2 certificate = null;
            try
            {
                trustedPeopleStore = _x509StoreProvider.Create(StoreName.TrustedPeople, StoreLocation.LocalMachine);

                trustedPeopleStore.Open(OpenFlags.ReadOnly);
                // The comparison is ordinal and case-sensitive, so the thumbprint must be given
                // exactly as the certificate reports it, in uppercase hex without spaces; the
                // first match wins.
                certificate = trustedPeopleStore.Certificates.OfType<X509Certificate2>().FirstOrDefault(x => x.Thumbprint == certificateThumbprint);

            }
            catch (Exception ex)
            {
                throw new CryptographicHandshakeException("Failed to obtain requested certificate from secure storage", ex);
            }
            finally
            {
                // Create may have thrown before the variable was assigned, so Close is called only
                // on a store that exists.
                if (trustedPeopleStore != null)
                {
                    trustedPeopleStore.Close();
                }
            }

            // The not-found check sits outside the try so that its exception is not caught and
            // wrapped again by the catch above.
            if (certificate == null)
            {
                throw new CryptographicHandshakeException("Requested certificate not found in local storage");
            }

            return certificate;
        }
    }
}
