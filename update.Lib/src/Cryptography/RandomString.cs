/*
 * Builds random strings by drawing one cryptographic random byte per character and mapping it onto
 * a fixed alphabet of letters and digits or lower-case hex.
 */
using System.Security.Cryptography;
using System.Text;

namespace update.Lib.Cryptography
{
    /// <summary>
    /// Random strings from a cryptographic random number generator.
    /// </summary>
    public static class RandomString
    {
        private const string Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        private const string HexDigits = "0123456789abcdef";

        public static string Generate(int length)
        {
            return Generate(length, Letters);
        }

        public static string GenerateHex(int length)
        {
            return Generate(length, HexDigits);
        }

        private static string Generate(int length, string characters)
        {
            var bytes = new byte[length];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }

            var result = new StringBuilder(length);
            foreach (var b in bytes)
            {
                // Each byte picks the character at its value modulo the alphabet size: byte 200
                // with 62 characters gives index 14, 'O'; byte 171 with 16 hex digits gives 11,
                // 'b'.
                result.Append(characters[b % characters.Length]);
            }
            return result.ToString();
        }
    }
}
