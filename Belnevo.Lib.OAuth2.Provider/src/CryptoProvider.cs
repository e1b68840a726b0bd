using System;
using System.Globalization;
using Belnevo.Lib.OAuth2.Contract.Helper;

namespace Belnevo.Lib.OAuth2.Provider
{
    /// <summary>
    /// Hashes client secrets (SHA-256, Base64) and checks a presented secret against a stored hash.
    /// </summary>
    public static class CryptoProvider
    {
        public static string CreateHash(string password)
        {
            return password.Sha256();
        }

        public static bool VerifyPassword(string storedHash, string password)
        {
            return storedHash == CreateHash(password);
        }

        /// <summary>
        /// The UTC day (yyyyMMdd) that secrets derived from it belong to.
        /// </summary>
        public static string GetSecretDate()
        {
            return DateTime.UtcNow.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }
    }
}
