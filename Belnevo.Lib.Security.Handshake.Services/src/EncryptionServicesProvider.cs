/*
 * Hybrid encryption of strings against an X.509 certificate: Encrypt seals UTF-8 text with a fresh
 * Rijndael key and IV, wraps that key with the certificate's RSA public key using OAEP, and
 * returns Base64 of wrapped key, IV and ciphertext laid end to end. Decrypt reverses that layout,
 * unwrapping the key with the RSA private key and then decrypting the rest. The two methods share
 * no state and only have to agree on the byte layout, so changing the order, the padding mode or
 * the symmetric algorithm in one requires the same change in the other.
 */
#region Using Directives

using System;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Belnevo.Lib.Security.Handshake.Contract;

#endregion

namespace Belnevo.Lib.Security.Handshake.Services
{
    // Used encryption/decryption pattern:
    // 1. generate one time symmetric crypto service provider
    // 2. encrypt/decrypt data with symmetric crypto service
    // 3. encrypt/decrypt key of symmetric crypto service with asymmetric crypto service provider and send it along with data as byte[]
    // Reason:  asymmetric encryption has limitations on size, however key is just a few bytes
    /// <summary>
    /// Provides encryption/decryption services functionality
    /// </summary>
    public class EncryptionServicesProvider : IEncryptionService, IDecryptionService
    {
        /// <summary>
        /// Decrypts encrypted data with provided certificate
        /// </summary>
        /// <param name="encryptedData">Base64 encoded data to be decrypted</param>
        /// <param name="certificate">Certificate to be used to decrypt data</param>
        /// <returns>Decrypted data</returns>
        /// <exception cref="CryptographicHandshakeException">
        /// If operation fails for some reason (probably not enough permissions to certificate store)
        /// </exception>
        /// <remarks>
        /// When the certificate generated with PowerShell New-SelfSignedCertificate cmdlet then -KeyExchangeAlgorithm option should be specified to enable data decryption.
        /// Possible switch: -KeyExchangeAlgorithm $([System.Security.Cryptography.X509Certificates.X500NameEncoder]::ParseOidFromName('RSA') | select -ExpandProperty Value)
        /// </remarks>
        public string Decrypt(string encryptedData, X509Certificate2 certificate)
        {
            if (!certificate.HasPrivateKey)
            {
                throw new CryptographicHandshakeException(string.Format("Certificate ${0} does not have private key", certificate.FriendlyName));
            }

            // Initialize decription
            // The key object is cached by the certificate, so it is not disposed here
            RSACryptoServiceProvider decryptionPrivateKey = (RSACryptoServiceProvider)certificate.PrivateKey;
            {
                // A key without an exchange algorithm cannot be used for RSA decryption, so it is
                // rejected before any data is parsed.
                if (decryptionPrivateKey.KeyExchangeAlgorithm == null)
                {
                    throw new CryptographicHandshakeException("Certification is not created with -sky Exchange option thus can not be used for decryption.");
                } 

                // Malformed Base64 throws FormatException here, and a buffer shorter than the RSA
                // key length makes the copy below throw ArgumentException.
                byte[] encryptedBytes = Convert.FromBase64String(encryptedData);

                using (Rijndael cypher = Rijndael.Create())
                {
                    // Extract symmetric key that was encrypted with asymmetric algorithm
                    byte[] encryptedKey = new byte[decryptionPrivateKey.KeySize >> 3];
                    // The wrapped key is as long as the RSA modulus, KeySize divided by eight: a
                    // 2048-bit key gives 256 bytes taken from the start of the buffer. The
                    // certificate must hold the private key matching the public key Encrypt used,
                    // so that these lengths agree.
                    Buffer.BlockCopy(encryptedBytes, 0, encryptedKey, 0, encryptedKey.Length);

                    // Decrypt symmetric key
                    byte[] cypherKey = decryptionPrivateKey.Decrypt(encryptedKey, true);

                    // Extract initial vector
                    byte[] initialVector = new byte[cypher.IV.Length];
                    // Rijndael's default 128-bit block gives a 16-byte IV, so with a 2048-bit key
                    // the IV occupies bytes 256 to 271.
                    Buffer.BlockCopy(encryptedBytes, encryptedKey.Length, initialVector, 0, initialVector.Length);

                    // Decrypt data
                    using (ICryptoTransform decryptor = cypher.CreateDecryptor(cypherKey, initialVector))
                    {
                        // Everything after key and IV is ciphertext, starting at offset 272 in the
                        // 2048-bit case; TransformFinalBlock strips the padding and throws
                        // CryptographicException if key or data do not match.
                        byte[] decryptedData = decryptor.TransformFinalBlock(encryptedBytes, encryptedKey.Length + initialVector.Length,
                            encryptedBytes.Length - (encryptedKey.Length + initialVector.Length));
                        return Encoding.UTF8.GetString(decryptedData);
                    }
                }
            }
        }

        
        /// <summary>
        /// Encrypts data with provided certificate
        /// </summary>
        /// <param name="secretData">Data to be encrypted</param>
        /// <param name="certificate">Certificate to be used to encrypt data</param>
        /// <returns>Base64 encoded string with encrypted data</returns>
        /// <exception cref="CryptographicHandshakeException">
        /// If operation fails for some reason (probably not enough permissions to certificate store)
        /// </exception>
        /// <remarks>
        /// When the certificate generated with PowerShell New-SelfSignedCertificate cmdlet then -KeyExchangeAlgorithm option should be specified to enable data encryption.
        /// Possible switch: -KeyExchangeAlgorithm $([System.Security.Cryptography.X509Certificates.X500NameEncoder]::ParseOidFromName('RSA') | select -ExpandProperty Value)
        /// </remarks>
        public string Encrypt(string secretData, X509Certificate2 certificate)
        {  
            // To encrypt, SDK uses public key of service provider, other party (in this this case service)
            // will decrypt it with private key.
            // The key object is cached by the certificate, so it is not disposed here
            RSACryptoServiceProvider encryptionPublicKey = (RSACryptoServiceProvider)certificate.PublicKey.Key;
            {
                // Text is encoded as UTF-8 here and decoded as UTF-8 in Decrypt.
                byte[] unecryptedData = Encoding.UTF8.GetBytes(secretData);

                // To encrypt data buffer Service Provider will use dynamically generated random key,
                // this key is made asymmetrically encrypted  and passed to the Service Provider along with encrypted data 
                using (Rijndael cypher = Rijndael.Create())
                {
                    // CreateEncryptor with no arguments uses the random Key and IV that
                    // Rijndael.Create generated, so every call encrypts under new values; the
                    // defaults are a 256-bit key and CBC with PKCS7 padding.
                    using (ICryptoTransform encryptor = cypher.CreateEncryptor())
                    {
                        byte[] encryptedData = encryptor.TransformFinalBlock(unecryptedData, 0, unecryptedData.Length);

                        // Layout: encrypted symmetric key (OAEP padding), IV, encrypted data
                        byte[] encryptedKey = encryptionPublicKey.Encrypt(cypher.Key, true);
                        // Example: a 2048-bit RSA key and 5 bytes of text give 256 + 16 + 16 = 288
                        // bytes, since padding rounds the ciphertext up to one full 16-byte block.
                        byte[] encryptedBytes = new byte[encryptedKey.Length + cypher.IV.Length + encryptedData.Length];
                        Buffer.BlockCopy(encryptedKey, 0, encryptedBytes, 0, encryptedKey.Length);
                        Buffer.BlockCopy(cypher.IV, 0, encryptedBytes, encryptedKey.Length, cypher.IV.Length);
                        Buffer.BlockCopy(encryptedData, 0, encryptedBytes, encryptedKey.Length + cypher.IV.Length, encryptedData.Length);

                        return Convert.ToBase64String(encryptedBytes);
                    }
                }
            }
        }
    }
}
