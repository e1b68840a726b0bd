/*
 * Stores and checks designer passwords in one string field, where a leading '#' marks a
 * PasswordHash value and anything else is plain text. Hashing adds the marker and validation
 * strips it. Plain passwords starting with '#' are refused, so they cannot be taken for hashes.
 * The generator is configured for 40-character passwords.
 */
#region Usings

using System;
using update.Lib.Contracts.Annotations;
using update.Lib.Cryptography;

#endregion

namespace update.Configuration.Designer {
    internal static class Passwords {
        #region Members

        private static readonly PasswordGenerator _passwordGenerator = new PasswordGenerator {
            MinLength = 40,
            MaxLength = 40
        };

        #endregion
        #region Implementation

        public static string Generate() {
            return _passwordGenerator.Generate();
        }


        public static string GenerateHash(string password) {
            if ( string.IsNullOrEmpty(password) )
                return null;
            return '#' + PasswordHash.Create(password);
        }

        /// <summary>
        /// Hashes a fresh random password that is then discarded.
        /// </summary>
        public static string GenerateHash() {
            return '#' + PasswordHash.Create(Generate());
        }


        public static bool IsValidHash(string hash) {
            if ( string.IsNullOrEmpty(hash) )
                return false;
            if ( !hash.StartsWith("#", StringComparison.CurrentCulture) )
                return false;
            return PasswordHash.IsWellFormedHash(hash.Substring(1));
        }

        /// <summary>
        /// Unlike Validate, rejects a stored value lacking the marker instead of comparing plain
        /// text.
        /// </summary>
        public static bool ValidateHash(string password, [NotNull] string hash) {
            if ( hash == null )
                throw new ArgumentNullException("hash");
            if ( !hash.StartsWith("#", StringComparison.CurrentCulture) )
                throw new ArgumentException("Invalid password hash");
            return PasswordHash.Validate(password, hash.Substring(1));
        }

        public static bool IsValidPassword(string password) {
            if ( string.IsNullOrEmpty(password) )
                return true;
            if ( password.StartsWith("#", StringComparison.CurrentCulture) )
                return false;
            return true;
        }

        /// <summary>
        /// If the stored value is a marked, well-formed hash, the password is checked against it.
        /// Otherwise, two null-or-empty values match and other values are compared ordinally, e.g.
        /// stored 'abc' matches only 'abc'.
        /// </summary>
        public static bool Validate(string password, string passwordOrHash) {
            if ( IsValidHash(passwordOrHash) ) {
                string hash = passwordOrHash.Substring(1);
                return PasswordHash.Validate(password, hash);
            }
            if ( string.IsNullOrEmpty(password) && string.IsNullOrEmpty(passwordOrHash) )
                return true;
            return string.CompareOrdinal(password, passwordOrHash) == 0;
        }

        #endregion
    }
}
