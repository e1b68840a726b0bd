/*
 * Turns a string into a Base64-encoded SHA-256 digest.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Belnevo.Lib.OAuth2.Contract.Helper
{
    public static class OAuth2Helper
    {
        public static string Sha256(this string input)
        {
            // Null, empty or whitespace input yields an empty string, not a hash.
            if (String.IsNullOrWhiteSpace(input))
            {
                return String.Empty;
            }
            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] bytes = Encoding.UTF8.GetBytes(input);
                // The 32-byte digest of the UTF-8 bytes always encodes to 44 characters.
                return Convert.ToBase64String(sha256.ComputeHash(bytes));
            }
        }
    }
}
