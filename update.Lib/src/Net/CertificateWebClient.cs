/*
 * WebClient subclass that adds a fixed client certificate to each request it creates, for servers
 * requiring TLS client authentication.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace update.Lib.Net
{
    public class CertificateWebClient : WebClient
    {
        private readonly X509Certificate2 _certificate;

        public CertificateWebClient(X509Certificate2 cert)
        {
            _certificate = cert;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            // The cast assumes an http or https address; other schemes yield a different
            // WebRequest type and throw InvalidCastException.
            var httpRequest = (HttpWebRequest) base.GetWebRequest(address);
            httpRequest.ClientCertificates.Add(_certificate);

            return httpRequest;
        }
    }
}
