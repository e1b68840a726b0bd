/*
 * Exposes the authentication certificate thumbprint from the web application settings and reports
 * a handshake as required whenever that thumbprint is set.
 */
using Belnevo.Lib.Security.Handshake.Contract;
using update.Lib.Contracts;
using update.Web.Contracts;

namespace update.Web.Services
{
    [Export(typeof(IAuthorizationThumbprintProvider))]
    public class AuthorizationThumbprintProvider : IAuthorizationThumbprintProvider
    {
        private readonly IWebApplicationSettings _webApplicationSettings;

        public AuthorizationThumbprintProvider(IWebApplicationSettings webApplicationSettings)
        {
            _webApplicationSettings = webApplicationSettings;
        }

        public string GetAuthorizationThumbprint()
        {
            return _webApplicationSettings.AuthenticationCertificateThumbprint;
        }

        /// <summary>
        /// Null and empty thumbprints both mean no handshake; any other value, even whitespace,
        /// requires one.
        /// </summary>
        public bool IsHandshakeRequired()
        {
            return !string.IsNullOrEmpty(_webApplicationSettings.AuthenticationCertificateThumbprint);
        }
    }
}
