/*
 * Encrypts and decrypts strings with Rijndael in CBC mode, using a key that PasswordDeriveBytes
 * derives from a passphrase and a salt. Encrypt turns UTF-8 text into Base64 ciphertext, and
 * Decrypt reverses it. Both calls must receive the same passphrase, salt, hash name, iteration
 * count, IV string and key size. Inside this namespace the name Rijndael refers to this class, so
 * TicketBuilder spells out the framework type in full.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace update.Lib.Cryptography
{
    /// <summary>Defines a symmetric cryptography algorithm.</summary>
    public static class Rijndael
    {
        private const int BitsPerByte = 8;

        public static string Encrypt(string plaintext, string passphrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            // The IV is the ASCII bytes of initVector, so the string must be 16 characters long to
            // fit the default 128-bit block.
            byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plaintext);

            byte[] key;
            using(PasswordDeriveBytes password = new PasswordDeriveBytes(passphrase, saltValueBytes, hashAlgorithm, passwordIterations))
            {
                // keySize is given in bits, so 256 yields a 32-byte key.
                key = password.GetBytes(keySize / BitsPerByte);
            }

            ICryptoTransform encryptor;
            RijndaelManaged symmetricKey = new RijndaelManaged();
            using(symmetricKey)
            {
                symmetricKey.Mode = CipherMode.CBC;
                encryptor = symmetricKey.CreateEncryptor(key, initVectorBytes);
            }

            using(MemoryStream memoryStream = new MemoryStream())
            {
                using(CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                    // Writes the final PKCS7-padded block; for example, 20 bytes of text become 32
                    // bytes of ciphertext and 44 Base64 characters.
                    cryptoStream.FlushFinalBlock();

                    byte[] cipherTextBytes = memoryStream.ToArray();

                    // Convert our ciphertext into a string and return it.
                    return System.Convert.ToBase64String(cipherTextBytes);
                }
            }
        }

        public static string Decrypt(string cipherText, string passphrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);
            byte[] cipherTextBytes = System.Convert.FromBase64String(cipherText);

            byte[] key;
            using(PasswordDeriveBytes password = new PasswordDeriveBytes(passphrase, saltValueBytes, hashAlgorithm, passwordIterations))
            {
                key = password.GetBytes(keySize / BitsPerByte);
            }

            ICryptoTransform decryptor;
            RijndaelManaged symmetricKey = new RijndaelManaged();
            using(symmetricKey)
            {
                symmetricKey.Mode = CipherMode.CBC;
                decryptor = symmetricKey.CreateDecryptor(key, initVectorBytes);
            }

            using(MemoryStream memoryStream = new MemoryStream(cipherTextBytes))
            {
                using(CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                {
                    // Removing the padding never makes the plaintext longer than the ciphertext,
                    // so this buffer is large enough.
                    byte[] plainTextBytes = new byte[cipherTextBytes.Length];
                    // Actual length of padded plain text
                    int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);

                    return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
                }
            }
        }
    }
}
