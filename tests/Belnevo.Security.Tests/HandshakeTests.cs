/*
 * Exercises the handshake crypto services with the test certificate. A certificate signature
 * verifies only for the exact text it signed, and a random secret encrypted to the certificate
 * decrypts back. A secret-keyed request signature is bound to both the data and the secret. A
 * missing certificate or private key is refused with CryptographicHandshakeException.
 */
using Belnevo.Lib.Security.Handshake.Contract;
using Belnevo.Lib.Security.Handshake.Services;
using Xunit;

namespace Belnevo.Security.Tests
{
    public class HandshakeTests
    {
        [Fact]
        public void MessageSignedWithCertificateVerifies()
        {
            // Each lookup returns a new certificate instance, so both calls below use one instance
            // loaded from the PFX with its private key.
            var cert = TestCertificate.Provider.GetCertificateByThumbprint(TestCertificate.Thumbprint);
            var service = new AsymmetricSignatureService();

            string signature = service.SignMessage("session-1:1700000000", cert);

            Assert.True(service.VerifyMessageSignature("session-1:1700000000", signature, cert));
            // Changing one digit of the timestamp makes the same signature fail.
            Assert.False(service.VerifyMessageSignature("session-1:1700000001", signature, cert));
            Assert.True(service.VerifyMessageSignature("session-2:1700000000", service.SignMessage("session-2:1700000000", cert), cert));
        }

        [Fact]
        public void SecretEncryptedWithCertificateDecrypts()
        {
            var cert = TestCertificate.Provider.GetCertificateByThumbprint(TestCertificate.Thumbprint);
            var service = new EncryptionServicesProvider();
            string secret = new SecretGenerator().CreateRandomSecret();

            string encrypted = service.Encrypt(secret, cert);

            Assert.NotEqual(secret, encrypted);
            Assert.Equal(secret, service.Decrypt(encrypted, cert));
            // Decrypting a second time with the same service and certificate gives the same secret
            // again.
            Assert.Equal(secret, service.Decrypt(encrypted, cert));
        }

        [Fact]
        public void RequestSignedWithSecretVerifies()
        {
            var service = new RequestSignatureService(new HashProvider());

            string signature = service.SignRequest("w1:app.ping:[1]:123", "secret");

            // Only the fixed length of 64 characters is checked here, not the value.
            Assert.Equal(64, signature.Length);
            Assert.True(service.Verify("w1:app.ping:[1]:123", signature, "secret"));
            Assert.False(service.Verify("w1:app.ping:[2]:123", signature, "secret"));
            Assert.False(service.Verify("w1:app.ping:[1]:123", signature, "other"));
        }

        [Fact]
        public void MissingCertificateOrPrivateKeyIsRefused()
        {
            // No certificate in the test store has thumbprint "00", so the lookup throws instead
            // of returning null.
            Assert.Throws<CryptographicHandshakeException>(() => TestCertificate.Provider.GetCertificateByThumbprint("00"));

            // A certificate rebuilt from RawData carries only the public part, so both signing and
            // decrypting, which need the private key, must be refused.
            var publicOnly = new System.Security.Cryptography.X509Certificates.X509Certificate2(TestCertificate.Load().RawData);
            Assert.Throws<CryptographicHandshakeException>(() => new AsymmetricSignatureService().SignMessage("m", publicOnly));
            Assert.Throws<CryptographicHandshakeException>(() => new EncryptionServicesProvider().Decrypt("AAAA", publicOnly));
        }
    }
}
