/*
 * Issuing is passed straight to the authorizer, while every check first decodes the access token
 * through TryDecode, which turns any decoding failure into null, and then tests its age. GetAccess
 * adds the signature test, GetSessionAccess does not, and IsExpired answers only about tokens that
 * decode. Refreshing decrypts the refresh token with the process-wide Encryption key and compares
 * the client number and user id inside it with those of the access token before asking the
 * authorizer for new tokens.
 */
using System;
using System.Text;
using Belnevo.Lib.OAuth2.Contract;
using Belnevo.Lib.OAuth2.Contract.Exceptions;
using Belnevo.Lib.OAuth2.Contract.Interface;
using Belnevo.Lib.Security.Handshake.Contract;

namespace Belnevo.Lib.OAuth2.Provider
{
    /// <summary>
    /// Issues tokens through OAuth2Authorizer and checks them: a token is good for 30 days from its
    /// timestamp; a call made with a token whose user key holds a handshake secret must also carry
    /// a request signature made with that secret.
    /// </summary>
    public class OAuth2Provider : IOAuth2Provider
    {
        /// <summary>
        /// Compared in ticks: a token exactly 30 days old still passes, one tick older fails.
        /// </summary>
        private static readonly TimeSpan TokenLifetime = new TimeSpan(30, 0, 0, 0, 0);

        private readonly OAuth2Authorizer _authorizer;
        private readonly IRequestSignatureService _requestSignatureService;
        /// <summary>
        /// Its key is random per process, so only refresh tokens encrypted with this process's key
        /// decrypt here.
        /// </summary>
        private readonly Encryption _encryptor = new Encryption();

        public OAuth2Provider(OAuth2Authorizer authorizer, IRequestSignatureService requestSignatureService)
        {
            _authorizer = authorizer;
            _requestSignatureService = requestSignatureService;
        }

        public Token GetAuthorizationToken(TokenRequest tokenRequest, bool withHandShakeSecret)
        {
            return _authorizer.Authorize(tokenRequest, withHandShakeSecret);
        }

        public bool GetAccess(AccessRequest accessRequest)
        {
            TokenData tokenData = TryDecode(accessRequest.AccessToken);
            if (tokenData == null || IsExpired(tokenData))
            {
                return false;
            }

            string handshakeSecret = tokenData.UniqueUserKey.HandshakeSecret;
            // A null secret skips the signature; otherwise RequestData and HandshakeSignature must
            // verify against it.
            return handshakeSecret == null
                   || _requestSignatureService.Verify(accessRequest.RequestData, accessRequest.HandshakeSignature, handshakeSecret);
        }

        public bool GetSessionAccess(AccessRequest accessRequest)
        {
            TokenData tokenData = TryDecode(accessRequest.AccessToken);
            // No signature check here, so a token holding a handshake secret passes without one.
            return tokenData != null && !IsExpired(tokenData);
        }

        public bool IsExpired(AccessRequest accessRequest)
        {
            TokenData tokenData = TryDecode(accessRequest.AccessToken);
            // An undecodable token gives false, so false does not mean the token is usable.
            return tokenData != null && IsExpired(tokenData);
        }

        /// <summary>
        /// Reads the refresh token (layout of OAuth2Authorizer.GetRefreshTokenBytes) and reissues
        /// tokens for the user key of the access token, when both belong to the same client and user.
        /// </summary>
        public Token RefreshAuthorizationToken(AccessRequest accessRequest)
        {
            // A malformed string or a foreign key throws from here; nothing in this method catches
            // it.
            byte[] bytes = _encryptor.Decrypt(Base65Helper.FromBase65(accessRequest.RefreshToken));
            byte[] prologue = new byte[8];
            byte[] clientNumber = new byte[8];
            // The first 32 bytes interleave two 8-byte values: prologue bytes at offsets 0, 4, …
            // 28, client number bytes at 1, 5, … 29.
            for (int i = 0; i < 8; i++)
            {
                prologue[i] = bytes[i * 4];
                clientNumber[i] = bytes[i * 4 + 1];
            }

            // Decoded directly, so a bad access token throws, and expiry is not checked.
            TokenData tokenData = _authorizer.DecodeAccessToken(accessRequest.AccessToken);
            if (Encoding.ASCII.GetString(prologue) != "aureacrm"
                || BitConverter.ToInt64(clientNumber, 0) != tokenData.ClientNumber
                || BitConverter.ToInt64(bytes, 32) != tokenData.UniqueUserKey.UserId)
            {
                throw new OAuth2Exception("invalid_grant", "Invalid refresh token.", null, null);
            }

            return _authorizer.Refresh(tokenData.ClientNumber, tokenData.UniqueUserKey);
        }

        private static bool IsExpired(TokenData tokenData)
        {
            // A timestamp later than now gives a negative difference and never expires.
            return DateTime.UtcNow.Ticks - tokenData.Timestamp > TokenLifetime.Ticks;
        }

        private TokenData TryDecode(string accessToken)
        {
            try
            {
                return _authorizer.DecodeAccessToken(accessToken);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
