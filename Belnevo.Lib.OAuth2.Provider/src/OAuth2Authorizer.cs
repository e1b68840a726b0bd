/*
 * Issues access and refresh tokens to a client whose secret matches one of its stored hashes, and
 * decodes access tokens back into client number, timestamp and user key. Authorize checks the
 * client, creates and saves a new user key, optionally encrypts its handshake secret with the
 * certificate named by the thumbprint provider, then builds both tokens from one timestamp. Each
 * token is a fixed byte layout passed through the shared Encryption instance and Base65Helper.
 * DecodeAccessToken reverses those steps and then reloads the key from the repository by user id
 * to recompute the SHA-256 hash, so keys must be saved before their tokens are decoded.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Belnevo.Lib.OAuth2.Contract;
using Belnevo.Lib.OAuth2.Contract.Exceptions;
using Belnevo.Lib.OAuth2.Contract.Interface;
using Belnevo.Lib.Security.Handshake.Contract;

namespace Belnevo.Lib.OAuth2.Provider
{
    public class OAuth2Authorizer
    {
        private readonly IUniqueUserSeeder _uniqueUserSeeder;
        private readonly IUniqueUserKeyRepository _uniqueUserKeyRepository;
        private readonly IEncryptionService _encryptionService;
        private readonly ICertificateProvider _certificateProvider;
        private readonly IAuthorizationThumbprintProvider _authorizationThumbprintProvider;

        /// <summary>
        /// The same instance encrypts both token kinds and decrypts access tokens in
        /// DecodeAccessToken.
        /// </summary>
        private readonly Encryption encryptor = new Encryption();

        public OAuth2Authorizer(IUniqueUserSeeder uniqueUserSeeder,
                                IUniqueUserKeyRepository uniqueUserKeyRepository,
                                IEncryptionService encryptionService,
                                ICertificateProvider certificateProvider,
                                IAuthorizationThumbprintProvider authorizationThumbprintProvider)
        {
            _authorizationThumbprintProvider = authorizationThumbprintProvider;
            _certificateProvider = certificateProvider;
            _encryptionService = encryptionService;
            _uniqueUserSeeder = uniqueUserSeeder;
            _uniqueUserKeyRepository = uniqueUserKeyRepository;
        }

        public Token Authorize(TokenRequest request, bool withHandshakeSecret)
        {
            Client client = Clients.Get(request.ClientId);
            // A null lookup result is rejected as invalid_client before any secret is checked.
            if (client == null)
            {
                throw new OAuth2Exception("invalid_client", "Invalid Client ID.", null, null);
            }

            string verificationHash = null;
            // Every stored secret is tested without stopping early, so if several match, the last
            // one is kept; afterwards only whether any matched is used.
            foreach (Secret secret in client.Secrets)
            {
                if (CryptoProvider.VerifyPassword(secret.Value, request.ClientSecret))
                {
                    verificationHash = secret.Value;
                }
            }
            if (verificationHash == null)
            {
                throw new OAuth2Exception("invalid_client", "Invalid hash.", null, null);
            }

            // Ticks are 100-nanosecond units; the one value goes into both tokens so they share an
            // issue time.
            var generateTimestamp = DateTimeOffset.UtcNow.DateTime.Ticks;

            //get the user key
            UniqueUserKey newUniqueUserKey = _uniqueUserSeeder.CreateUniqueUserKey(withHandshakeSecret);
            // Saving before the tokens are built matters, because DecodeAccessToken looks the key
            // up by UserId and rejects tokens whose key is not found.
            _uniqueUserKeyRepository.Save(newUniqueUserKey);


            string encryptedHandshakeSecret = null;
            if (withHandshakeSecret)
            {
                //if picking handshake we want to generate encrypted handshake secret
                //encrypt with our public x.509, authorisation certificate, which has agreed thumbprint with the client
                X509Certificate2 authorizationCert = _certificateProvider.GetCertificateByThumbprint(_authorizationThumbprintProvider.GetAuthorizationThumbprint());
                // Only the encrypted form of the handshake secret is returned; it stays null when
                // withHandshakeSecret is false.
                encryptedHandshakeSecret = _encryptionService.Encrypt(newUniqueUserKey.HandshakeSecret, authorizationCert);
            }


            return new Token
            {
                AccessToken = GenerateAccessToken(client.ClientNumber, generateTimestamp, newUniqueUserKey),
                RefreshToken = GenerateRefreshToken(client.ClientNumber, generateTimestamp, newUniqueUserKey),
                ExpiresIn = (int)new TimeSpan(30, 0, 0, 0, 0).TotalSeconds,
                EncryptedHandshakeSecret = encryptedHandshakeSecret
            };
        }

        /// <summary>
        /// Reissues both tokens for an existing key with a new timestamp; unlike Authorize it
        /// checks no client secret, creates or saves no key and returns no handshake secret.
        /// </summary>
        public Token Refresh(long clientNumber, UniqueUserKey uniqueUserKey)
        {
            var generateTimestamp = DateTimeOffset.UtcNow.DateTime.Ticks;

            return new Token
            {
                AccessToken = GenerateAccessToken(clientNumber, generateTimestamp, uniqueUserKey),
                RefreshToken = GenerateRefreshToken(clientNumber, generateTimestamp, uniqueUserKey),
                ExpiresIn = (int)new TimeSpan(30, 0, 0, 0, 0).TotalSeconds,
            };
        }


        public string GenerateAccessToken(long clientNumber, long timestamp, UniqueUserKey uniqueUserKey)
        {
            // The 64-byte layout is encrypted and then converted by Base65Helper.ToBase65;
            // DecodeAccessToken runs these steps in reverse.
            byte[] bytes = AccessTokenToBytes(clientNumber, timestamp, uniqueUserKey);

            return Base65Helper.ToBase65(encryptor.Encrypt(bytes));
        }

        public string GenerateRefreshToken(long clientNumber, long timestamp, UniqueUserKey uniqueUserKey)
        {
            // Only the key's user id goes into the refresh token, with no UserKey and no hash.
            var bytes = GetRefreshTokenBytes(clientNumber, timestamp, uniqueUserKey.UserId);

            return Base65Helper.ToBase65(encryptor.Encrypt(bytes));
        }

        /// <summary>
        /// Decoding throws instead of returning null when the prologue, the stored key or the hash
        /// does not match.
        /// </summary>
        public TokenData DecodeAccessToken(string token)
        {
            byte[] bytes = Base65Helper.FromBase65(token);

            byte[] decrypted = encryptor.Decrypt(bytes);

            return AccessTokenFromBytes(decrypted);

        }

        private static byte[] AccessTokenToBytes(long clientNumber, long timestamp, UniqueUserKey uniqueUserKey)
        {
            // prologue - aureacrm in bytes
            var prologue = Encoding.ASCII.GetBytes("aureacrm");

            var clientNumberAsBytes = BitConverter.GetBytes(clientNumber);

            var createdAtAsBytes = BitConverter.GetBytes(timestamp);

            var userId = BitConverter.GetBytes(uniqueUserKey.UserId);


            // The hash input is the prologue followed by the decimal text of client number,
            // timestamp and user id and then the UserKey, so the token verifies only against the
            // key stored for that id; for client 7, timestamp 100, id 5 and key text K the part
            // after the prologue is 71005K.
            var accessToken = string.Format("aureacrm{0}{1}{2}{3}",
                clientNumber, timestamp, uniqueUserKey.UserId, uniqueUserKey.UserKey);

            var accessTokenAsBytes = Encoding.UTF8.GetBytes(accessToken);
            byte[] hash;

            using (SHA256 sha = SHA256.Create())
            {
                hash = sha.ComputeHash(accessTokenAsBytes);
            }

            // The buffer is 8 + 8 + 8 + 8 + 32 = 64 bytes: 24 interleaved bytes, the user id at
            // 24–31 and the SHA-256 hash at 32–63.
            byte[] buffer = new byte[8 + 8 + 8 + userId.Length + hash.Length];

            var index = 0;
            // Byte i of the prologue, client number and timestamp lands at 3i, 3i+1 and 3i+2, so
            // buffer[0..2] hold each array's first byte and buffer[21..23] their last.
            for (int i = 0; i < prologue.Length; i++)
            {
                buffer[index] = prologue[i];
                buffer[index + 1] = clientNumberAsBytes[i];
                buffer[index + 2] = createdAtAsBytes[i];

                index += 3;
            }

            for (int i = 24; i < 24 + userId.Length; i++)
            {
                buffer[i] = userId[i - 24];
            }

            // The hash fills everything from byte 32 to the end.
            for (int i = 24 + userId.Length; i < buffer.Length; i++)
            {
                buffer[i] = hash[i - 24 - userId.Length];
            }

            return buffer;
        }

        private static byte[] GetRefreshTokenBytes(long clientNumber, long timestamp, long userUniqueKey)
        {
            // prologue - aureacrm in bytes
            var prologue = Encoding.ASCII.GetBytes("aureacrm");

            var clientNumberAsBytes = BitConverter.GetBytes(clientNumber);

            var createdAtAsBytes = BitConverter.GetBytes(timestamp);

            // The eight random bytes make two refresh tokens built from the same client, timestamp
            // and user id differ.
            var randomBytes = GetRandomBytes(8);

            var userUniqueKeyAsBytes = BitConverter.GetBytes(userUniqueKey);

            // note: this is a different buffer to the one used in GenerateAccessToken()

            byte[] buffer = new byte[8 + 8 + 8 + 8 + userUniqueKeyAsBytes.Length];

            var index = 0;
            // This layout is 40 bytes: bytes 0–31 interleave prologue, client number, timestamp
            // and random bytes at 4i to 4i+3, then the user id fills 32–39.
            for (int i = 0; i < prologue.Length; i++)
            {
                buffer[index] = prologue[i];
                buffer[index + 1] = clientNumberAsBytes[i];
                buffer[index + 2] = createdAtAsBytes[i];
                buffer[index + 3] = randomBytes[i];

                index += 4;
            }

            for (int i = 32; i < buffer.Length; i++)
            {
                buffer[i] = userUniqueKeyAsBytes[i - 32];
            }

            return buffer;
        }

        /// <summary>
        /// Draws from the static RandomNumberGenerator declared at the end of the class.
        /// </summary>
        private static byte[] GetRandomBytes(int length)
        {
            byte[] result = new byte[length];
            rand.GetBytes(result);
            return result;
        }

        /// <summary>
        /// Reads the layout written by AccessTokenToBytes, using the same 3i stride to split the
        /// first 24 bytes, then takes the user id from 24–31 and the hash from 32 onward.
        /// </summary>
        private TokenData AccessTokenFromBytes(byte[] bytes)
        {
            byte[] prologue = new byte[8];
            byte[] clientNumber = new byte[8];
            byte[] createdAt = new byte[8];
            byte[] userIdAsBytes = new byte[8];
            byte[] hashFromArray = new byte[32];

            int index = 0;

            for (int i = 0; i < 8; i++)
            {
                prologue[i] = bytes[index];
                clientNumber[i] = bytes[index + 1];
                createdAt[i] = bytes[index + 2];

                index += 3;
            }

            // Each of the three checks throws a plain Exception with the same message, so the
            // message alone does not show which check failed.
            if (Encoding.UTF8.GetString(prologue) != "aureacrm")
            {
                throw new Exception("Access denied");
            }

            for (int i = 24; i < 24 + userIdAsBytes.Length; i++)
            {
                userIdAsBytes[i - 24] = bytes[i];
            }

            var uniqueKeyId = BitConverter.ToInt64(userIdAsBytes, 0);

            // The decoded user id is the repository lookup key, and a null result is rejected.
            var uniqueKey = _uniqueUserKeyRepository.GetUniqueUserById(uniqueKeyId);

            if (uniqueKey == null)
            {
                throw new Exception("Access denied");
            }

            //generate the hash again
            //this will check that the hash we have been passed matches the ones generated from the user credentials

            var decodedClientNumber = BitConverter.ToInt64(clientNumber, 0);
            var decodedCreatedAt = BitConverter.ToInt64(createdAt, 0);

            var accessToken = string.Format("aureacrm{0}{1}{2}{3}",
                decodedClientNumber, decodedCreatedAt, uniqueKeyId, uniqueKey.UserKey);

            var accessTokenAsBytes = Encoding.UTF8.GetBytes(accessToken);

            byte[] generatedHash;

            using (SHA256 sha = SHA256.Create())
            {
                generatedHash = sha.ComputeHash(accessTokenAsBytes);
            }

            var generatedHashAsString = Convert.ToBase64String(generatedHash);

            // Copies bytes 32 onward into the 32-byte array, matching the 64-byte buffer
            // AccessTokenToBytes produces.
            for (int i = 24 + userIdAsBytes.Length; i < bytes.Length; i++)
            {
                hashFromArray[i - 24 - userIdAsBytes.Length] = bytes[i];
            }

            // Both hashes are compared as Base64 strings, and equal strings mean equal 32-byte
            // hashes.
            var hashFromArrayAsString = Convert.ToBase64String(hashFromArray);


            if (hashFromArrayAsString != generatedHashAsString)
            {
                throw new Exception("Access denied");
            }

            // Client number and timestamp come from the token itself; the user key comes from the
            // repository.
            return new TokenData
            {
                Timestamp = decodedCreatedAt,
                ClientNumber = decodedClientNumber,
                UniqueUserKey = uniqueKey
            };

        }
        /// <summary>
        /// Static, so all instances share one generator; GetRandomBytes is its only user here.
        /// </summary>
        private static readonly RandomNumberGenerator rand = RandomNumberGenerator.Create();
    }
}
