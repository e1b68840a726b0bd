/*
 * Produces and checks salted PBKDF2 password hashes, stored as one string of three parts joined by
 * '|': the iteration count, the Base64 salt and the Base64 derived hash. Create uses a fresh
 * random salt and the class constants. Validate reads the count, the salt and the hash length back
 * from the stored string, so values made with other settings still verify. IsWellFormedHash only
 * checks the shape of such a string and computes no hash.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Cryptography
{
    /// <summary>
    /// Salted password hashing    
    /// </summary>
    public static class PasswordHash
    {
        private const int SaltSizeInBytes = 24;
        private const int HashSizeInBytes = 24;
        private const int Iterations = 1000;
        /// <summary>
        /// Separator is a const and known at compile time, so it can be declared after this field.
        /// </summary>
        private static readonly char[] _separators = new[] { Separator };
        private const char Separator = '|';
        private const int MinimumLengthInChars = 67;

        public static string Create(string password)
        {
            byte[] salt;
            using(RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider())
            {
                salt = new byte[SaltSizeInBytes];
                provider.GetBytes(salt);
            }

            var hash = BuildHash(password, salt, Iterations, HashSizeInBytes);
            // With 1000 iterations and a 24-byte salt and hash, the result has 4 + 1 + 32 + 1 + 32
            // = 70 characters, because 24 bytes encode to 32 Base64 characters.
            return Iterations.ToString(CultureInfo.InvariantCulture) + Separator +
                   Convert.ToBase64String(salt) + Separator +
                   Convert.ToBase64String(hash);
        }

        public static bool Validate(string password, [NotNull] string hashedPassword)
        {
            if(hashedPassword == null)
            {
                throw new ArgumentNullException("hashedPassword");
            }

            var split = hashedPassword.Split(_separators);
            // Any other number of parts throws here; a non-numeric count or bad Base64 makes
            // int.Parse or Convert.FromBase64String throw instead of returning false.
            if(split.Length != 3)
            {
                throw new ArgumentException("hash");
            }

            int iterations = int.Parse(split[0]);
            byte[] salt = Convert.FromBase64String(split[1]);
            byte[] hash = Convert.FromBase64String(split[2]);
            // Deriving with the stored length makes the recomputed hash the same size as the
            // stored one.
            byte[] testHash = BuildHash(password, salt, iterations, hash.Length);

            if(hash.Length != testHash.Length)
            {
                return false;
            }

            int i = 0;
            // Stops at the first differing byte; the result is true only when every byte matched.
            while(i < hash.Length && testHash[i] == hash[i])
            {
                i++;
            }

            return i == hash.Length;
        }

        /// <summary>
        /// Quick test if the given string resembles the format used by this class.
        /// Note: So far there is no encrypted hash value reduced to a 67 character length!
        /// </summary>
        /// <param name="hash">String to be tested.</param>
        /// <returns>If 'true' then the string doesn't contradict the assumed format.</returns>
        /// <remarks>
        /// Format of hash    : "iterations | base64(salt) | base64(encryptedPassword)"
        /// </remarks>
        public static bool IsWellFormedHash(string hash)
        {
            // Check for empty password. Not allowed.
            if(string.IsNullOrEmpty(hash))
            {
                return false;
            }

            // Simple check by length.
            if(hash.Length <= MinimumLengthInChars)
            {
                return false;
            }

            var split = hash.Split(_separators);
            if(split.Length != 3)
            {
                return false;
            }

            // Iterations are encoded as UTF8.
            int iterations;
            if(!int.TryParse(split[0], out iterations))
            {
                return false;
            }

            // Check encoding format of salt and encrypted value inside.
            if(!IsBase64String(split[1]) || !IsBase64String(split[2]))
            {
                return false;
            }

            return true;
        }

        private static byte[] BuildHash(string password, byte[] salt, int iterations, int hashSizeInBytes)
        {
            // Rfc2898DeriveBytes implements PBKDF2 and uses HMAC-SHA1 by default.
            using(Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt) { IterationCount = iterations })
            {
                return pbkdf2.GetBytes(hashSizeInBytes);
            }
        }

        // http://stackoverflow.com/questions/6309379/how-to-check-for-a-valid-base-64-encoded-string
        private static bool IsBase64String(string s)
        {
            // Requires a length that is a multiple of four and only Base64 characters, with at
            // most three '=' at the end.
            return (s.Length % 4 == 0) && Regex.IsMatch(s, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None);
        }
    }
}
