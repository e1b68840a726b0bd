/*
 * Packs a string payload into a signed, encrypted ticket and opens it again. EncryptPayload
 * appends a SHA1 hash of the payload combined with the validation key, encrypts the result with
 * Rijndael under the settings' 192-bit key and IV, and Base64-encodes it. DecryptPayload undoes
 * each step and throws when the hash does not match. Keys and lifetime come from Settings, which
 * falls back to one shared default instance, and derived classes get helpers to write and check an
 * expiration time.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using update.Lib.Contracts.Cryptography;

namespace update.Lib.Cryptography
{
    /// <summary>
    /// Creates an encrypted ticket.
    /// </summary>
    /// <remarks>
    /// Do NOT replace HashAlgorithm!
    /// There are constructors avaliable. But it's not guarenteed that custom hash algorithms work with BCL classes.
    /// See code analysis warning: CA5351
    /// </remarks>
    public class TicketBuilder
    {
        // The default settings are made on first use, so a builder given its own settings never reads the default keys.
        private static readonly Lazy<ICryptographySettings> _defaultSettings = new Lazy<ICryptographySettings>(() =>
        {
            CryptographySettings settings = new CryptographySettings();
            settings.CreateDefault();
            return settings;
        });
        /// <summary>
        /// Null means the shared default settings apply.
        /// </summary>
        private ICryptographySettings _settings;

        public TicketBuilder()
        {
            // SHA1 output is 20 bytes, and DecryptPayload uses this size to split the hash off the
            // decrypted package.
            Sha1HashSize = 20;
        }

        public int Sha1HashSize
        {
            get;
            private set;
        }

        public ICryptographySettings Settings
        {
            get
            {
                // Assigning null brings back the default, which is built on first read and shared
                // by all builders.
                return _settings ?? _defaultSettings.Value;
            }
            set
            {
                _settings = value;
            }
        }

        public string EncryptPayload(string payload)
        {
            if(payload == null)
            {
                throw new ArgumentNullException("payload");
            }

            byte[] buffer = Encoding.UTF8.GetBytes(payload);
            byte[] package = AddValidation(buffer);
            // For example, the 3-byte payload "abc" becomes 23 bytes with its hash, 32 bytes after
            // padding to the 16-byte block, and 44 Base64 characters.
            return Convert.ToBase64String(Encrpyt(package));
        }

        public string DecryptPayload(string encodedEncryptedPayload)
        {
            byte[] buffer = Convert.FromBase64String(encodedEncryptedPayload);
            byte[] package = Decrypt(buffer);

            // Everything before the last 20 bytes is the payload; a package shorter than the hash
            // is rejected.
            int length = package.Length - Sha1HashSize;
            if(length < 0)
            {
                throw new ArgumentException("Error validating ticket (length).", "encodedEncryptedPayload");
            }

            byte[] buffer2 = new byte[length];
            Buffer.BlockCopy(package, 0, buffer2, 0, length);

            // Recomputed with the current ValidationKey, so a ticket made under a different key
            // fails the byte check below.
            byte[] hash = GetValidationHash(buffer2);
            int hashLength = Sha1HashSize;

            if(hash.Length != hashLength)
            {
                throw new ArgumentException("Error validating ticket (hash length).", "encodedEncryptedPayload");
            }

            for(int i = 0; i < hashLength; i++)
            {
                if(package[length + i] != hash[i])
                {
                    throw new ArgumentException("Error validating ticket.", "encodedEncryptedPayload");
                }
            }

            return Encoding.UTF8.GetString(buffer2, 0, length);
        }

        protected string CalculateExpirationDate()
        {
            if(Settings.Expiration == TimeSpan.Zero)
            {
                return string.Empty;
            }

            // The time is kept in UTC and written with the invariant culture, so
            // ParseExpirationDate can read it back under any locale.
            DateTime date = DateTime.Now;
            date = date.ToUniversalTime();
            date = date.Add(Settings.Expiration);
            return date.ToString(CultureInfo.InvariantCulture);
        }

        protected static DateTime ParseExpirationDate(string expiration)
        {
            // The parsed value carries no time zone kind, which ToLocalTime treats as UTC, so the
            // value comes back in local time for comparison with DateTime.Now.
            DateTime date = DateTime.Parse(expiration, CultureInfo.InvariantCulture).ToLocalTime();
            return date;
        }

        protected static void ValidateExpirationDate(string expiration)
        {
            // An empty string, which CalculateExpirationDate writes when Expiration is zero, means
            // the ticket never expires.
            if(string.IsNullOrEmpty(expiration))
            {
                return;
            }

            DateTime date = ParseExpirationDate(expiration);

            if(date < DateTime.Now)
            {
                throw new System.Security.SecurityException("The ticket has expired");
            }
        }

        private byte[] GetValidationHash(byte[] payload)
        {
            byte[] key = Settings.ValidationKey;

            byte[] buffer = new byte[payload.Length + key.Length];

            Buffer.BlockCopy(payload, 0, buffer, 0, payload.Length);
            // The key goes after the payload in the buffer that is hashed.
            Buffer.BlockCopy(key, 0, buffer, payload.Length, key.Length);

            // NOTE: HashAlgorithm can NOT be replaced here!
            // CA5351: Do Not Use Broken Cryptographic Algorithms
            return SHA1.Create().ComputeHash(buffer);
        }

        private byte[] AddValidation(byte[] payload)
        {
            byte[] hash = GetValidationHash(payload);
            byte[] buffer = new byte[payload.Length + hash.Length];

            Buffer.BlockCopy(payload, 0, buffer, 0, payload.Length);
            Buffer.BlockCopy(hash, 0, buffer, payload.Length, hash.Length);
            return buffer;
        }

        private byte[] Encrpyt(byte[] payload)
        {
            // Rijndael.Create defaults to a 128-bit block, CBC mode and PKCS7 padding, so the IV
            // must be 16 bytes and this key 24.
            return System.Security.Cryptography.Rijndael.Create().CreateEncryptor(Settings.DecryptionKey192Bits, Settings.InitializationVector).TransformFinalBlock(payload, 0, payload.Length);
        }

        private byte[] Decrypt(byte[] encryptedPayload)
        {
            return System.Security.Cryptography.Rijndael.Create().CreateDecryptor(Settings.DecryptionKey192Bits, Settings.InitializationVector).TransformFinalBlock(encryptedPayload, 0, encryptedPayload.Length);
        }
    }
}
