/*
 * Builds an OAuth2Provider over a real authorizer, an in-memory user-key repository and the test
 * certificate. It walks a token's life: issuing to crm.web with the date-bound launcher secret,
 * access and refresh, refusal of a wrong secret, a wrong client or a tampered or foreign token,
 * and expiry after thirty days. A handshake token carries its secret encrypted, and each request
 * must be signed with it. Every CreateProvider call reassigns _authorizer, so tests decode and
 * mint tokens with the same authorizer the provider checks against.
 */
using System;
using Belnevo.Lib.OAuth2.Contract;
using Belnevo.Lib.OAuth2.Contract.Exceptions;
using Belnevo.Lib.OAuth2.Provider;
using Belnevo.Lib.Security.Handshake.Contract;
using Belnevo.Lib.Security.Handshake.Services;
using Xunit;

namespace Belnevo.Security.Tests
{
    public class OAuth2Tests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so this repository starts empty per test and
        /// is shared by the provider's authorizer and the direct checks.
        /// </summary>
        private readonly UniqueUserKeyRepository _repository = new UniqueUserKeyRepository();
        private OAuth2Authorizer _authorizer;

        // Joined as update.Lib.Web's WampServer joins them.
        private OAuth2Provider CreateProvider(string thumbprint)
        {
            _authorizer = new OAuth2Authorizer(new UniqueUserKeySeeder(new SecretGenerator()), _repository,
                new EncryptionServicesProvider(), TestCertificate.Provider, new ThumbprintProvider(thumbprint));
            return new OAuth2Provider(_authorizer, new RequestSignatureService(new HashProvider()));
        }

        // The secret as update.Web's WebSession hands it to the launcher.
        private static TokenRequest WebRequest()
        {
            // The secret is CryptoProvider.CreateHash over a fixed phrase joined with
            // GetSecretDate(). A hash of any other text is refused, as the wrong-secret test
            // shows.
            return new TokenRequest
            {
                ClientId = "crm.web",
                ClientSecret = CryptoProvider.CreateHash(string.Format("BELNEVO-LAUNCHER-AUTHORIZATION-REQUEST-{0}", CryptoProvider.GetSecretDate()))
            };
        }

        [Fact]
        public void TokenIssuedForWebClientGivesAccessAndRefreshes()
        {
            var provider = CreateProvider(null);

            Token token = provider.GetAuthorizationToken(WebRequest(), false);
            TokenData data = _authorizer.DecodeAccessToken(token.AccessToken);
            var access = new AccessRequest { AccessToken = token.AccessToken, RefreshToken = token.RefreshToken };

            // The token for crm.web carries client number 1, and its user key is the very instance
            // the repository stored.
            Assert.Equal(1, data.ClientNumber);
            Assert.Same(_repository.GetUniqueUserById(data.UniqueUserKey.UserId), data.UniqueUserKey);
            // 2592000 seconds is 30 days (30 × 86400), the lifetime the expiry test goes past.
            Assert.Equal(2592000, token.ExpiresIn);
            Assert.True(provider.GetSessionAccess(access));
            Assert.True(provider.GetAccess(access));
            Assert.False(provider.IsExpired(access));

            Token refreshed = provider.RefreshAuthorizationToken(access);
            // Refreshing issues a different refresh token but keeps the same user id.
            Assert.NotEqual(token.RefreshToken, refreshed.RefreshToken);
            Assert.Equal(data.UniqueUserKey.UserId, _authorizer.DecodeAccessToken(refreshed.AccessToken).UniqueUserKey.UserId);
            Assert.True(provider.GetSessionAccess(new AccessRequest { AccessToken = refreshed.AccessToken }));
        }

        [Fact]
        public void WrongSecretOrClientIsRefused()
        {
            var provider = CreateProvider(null);
            var request = WebRequest();

            // Both values are checked: the right client with a wrong hash and the right hash with
            // another client are each refused.
            Assert.Throws<OAuth2Exception>(() => provider.GetAuthorizationToken(new TokenRequest { ClientId = "crm.web", ClientSecret = CryptoProvider.CreateHash("wrong") }, false));
            Assert.Throws<OAuth2Exception>(() => provider.GetAuthorizationToken(new TokenRequest { ClientId = "other", ClientSecret = request.ClientSecret }, false));
        }

        [Fact]
        public void ForeignOrTamperedTokenGivesNoAccess()
        {
            var provider = CreateProvider(null);
            Token token = provider.GetAuthorizationToken(WebRequest(), false);
            // Decoding, flipping the lowest bit of the last byte and encoding again gives a token
            // that differs in one bit. It must be neither accepted nor reported as expired.
            byte[] bytes = Base65Helper.FromBase65(token.AccessToken);
            bytes[bytes.Length - 1] ^= 1;
            var tampered = new AccessRequest { AccessToken = Base65Helper.ToBase65(bytes) };
            var foreign = new AccessRequest { AccessToken = token.AccessToken };

            Assert.False(provider.GetSessionAccess(tampered));
            Assert.False(provider.IsExpired(tampered));
            // A provider whose authorizer has its own empty repository and null services refuses
            // even the unaltered token.
            Assert.False(new OAuth2Provider(new OAuth2Authorizer(null, new UniqueUserKeyRepository(), null, null, null), null).GetSessionAccess(foreign));
        }

        [Fact]
        public void TokenOlderThanThirtyDaysIsExpiredAndRefreshes()
        {
            var provider = CreateProvider(null);
            var key = new UniqueUserKeySeeder(new SecretGenerator()).CreateUniqueUserKey(false);
            _repository.Save(key);
            // Issued 31 days ago, one day past the 2592000-second lifetime. Client number 1 is the
            // number crm.web received in the first test.
            long issued = DateTime.UtcNow.AddDays(-31).Ticks;
            var access = new AccessRequest
            {
                AccessToken = _authorizer.GenerateAccessToken(1, issued, key),
                RefreshToken = _authorizer.GenerateRefreshToken(1, issued, key)
            };

            // The expired token gives neither session nor request access, yet its refresh token
            // still yields a new token that is not expired.
            Assert.True(provider.IsExpired(access));
            Assert.False(provider.GetSessionAccess(access));
            Assert.False(provider.GetAccess(access));

            Token refreshed = provider.RefreshAuthorizationToken(access);
            Assert.False(provider.IsExpired(new AccessRequest { AccessToken = refreshed.AccessToken }));
        }

        [Fact]
        public void HandshakeTokenNeedsRequestsSignedWithItsSecret()
        {
            // With the thumbprint set a handshake is required. Passing true gets a token whose
            // EncryptedHandshakeSecret is decrypted below with the certificate's private key.
            var provider = CreateProvider(TestCertificate.Thumbprint);
            Token token = provider.GetAuthorizationToken(WebRequest(), true);

            // as update.Web's LauncherChannel.SignCommand: decrypt the secret, sign the call
            string secret = new EncryptionServicesProvider().Decrypt(token.EncryptedHandshakeSecret, TestCertificate.Load());
            string data = "w1:app.ping:[1]:123";
            string signature = new RequestSignatureService(new HashProvider()).SignRequest(data, secret);

            // The signature must match RequestData exactly: appending one character to the data
            // makes access fail.
            Assert.True(provider.GetAccess(new AccessRequest { AccessToken = token.AccessToken, RequestData = data, HandshakeSignature = signature }));
            Assert.False(provider.GetAccess(new AccessRequest { AccessToken = token.AccessToken, RequestData = data + "0", HandshakeSignature = signature }));
        }

        /// <summary>
        /// Gives the authorizer a fixed thumbprint. A null or empty one means no handshake is
        /// required.
        /// </summary>
        private class ThumbprintProvider : IAuthorizationThumbprintProvider
        {
            private readonly string _thumbprint;
            public ThumbprintProvider(string thumbprint) { _thumbprint = thumbprint; }
            public string GetAuthorizationThumbprint() { return _thumbprint; }
            public bool IsHandshakeRequired() { return !string.IsNullOrEmpty(_thumbprint); }
        }
    }
}
