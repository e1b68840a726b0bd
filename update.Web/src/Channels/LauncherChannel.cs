using System;
using update.Lib.Extensions;
using update.Lib.Web;
using update.Web.Base.Contracts.Channels;
using Belnevo.Lib.Security.Handshake.Contract;

namespace update.Web.Channels
{
    [Channel]
    public class LauncherChannel : Channel
    {
        [ChannelMethod]
        public LauncherRequestSignature SignNewSession(string launcherSessionId)
        {
            var signer = Services.Get<IAsymmetricSignatureService>();
            var certProvider = Services.Get<ICertificateProvider>();
            var authProvider = Services.Get<IAuthorizationThumbprintProvider>();

            if (!authProvider.IsHandshakeRequired()) return null;

            var timestamp = GetExpirationTimestamp();

            var message = string.Format("{0}:{1}", launcherSessionId, timestamp);
            var cert = certProvider.GetCertificateByThumbprint(authProvider.GetAuthorizationThumbprint());
            var signature = signer.SignMessage(message, cert);

            return new LauncherRequestSignature
            {
                ExpirationTimestamp = timestamp,
                Signature = signature
            };
        }

        [ChannelMethod]
        public LauncherRequestSignature SignCommand(LauncherCommandSigningRequest request)
        {
            var decryptService = Services.Get<IDecryptionService>();
            var certProvider = Services.Get<ICertificateProvider>();
            var authProvider = Services.Get<IAuthorizationThumbprintProvider>();
            var signService = Services.Get<IRequestSignatureService>();

            if (!authProvider.IsHandshakeRequired()) return null;

            var timestamp = GetExpirationTimestamp();
            var cert = certProvider.GetCertificateByThumbprint(authProvider.GetAuthorizationThumbprint());
            var secret = decryptService.Decrypt(request.EncryptedHandshakeSecret, cert);
            var message = $"{request.Wid}:{request.Command}:{request.Arguments}:{timestamp}";
            var signature = signService.SignRequest(message, secret);

            return new LauncherRequestSignature
            {
                ExpirationTimestamp = timestamp,
                Signature = signature
            };
        }

        private string GetExpirationTimestamp()
        {
            return $"{(DateTime.UtcNow.AddSeconds(120) - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds:0}";
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class LauncherCommandSigningRequest
        {
            public string Wid { get; set; }
            public string Command { get; set; }
            public string Arguments { get; set; }
            public string EncryptedHandshakeSecret { get; set; }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class LauncherRequestSignature
        {
            public string ExpirationTimestamp { get; set; }
            public string Signature { get; set; }
        }
    }
}
