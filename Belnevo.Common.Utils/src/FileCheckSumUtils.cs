/*
 * Computes lowercase hex checksums of a file's contents, opened by path; each method opens and
 * disposes its own stream, so they share no state.
 */
namespace Belnevo.Common.Utils
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    public static class FileCheckSumUtils
    {
        public static string CalculateFileSha1(string filePath)
        {
            const int bufferSize = 10000;
            using (var bufferedStream = new BufferedStream(File.OpenRead(filePath), bufferSize))
            {
                var sha = new SHA256Managed();
                // Hashes with SHA-256, then strips the dashes BitConverter puts between bytes,
                // giving 64 lowercase hex characters.
                return BitConverter.ToString(sha.ComputeHash(bufferedStream)).Replace("-", string.Empty).ToLower();
            }
        }

        public static string CalculateFileMd5(string filePath)
        {
            byte[] hash;
            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(filePath))
                {
                    hash = md5.ComputeHash(stream);
                }
            }

            // Formats each of the 16 MD5 bytes as two lowercase hex digits.
            string[] finalValue = hash.Select(b => b.ToString("x2")).ToArray();
            return string.Join(string.Empty, finalValue);
        }
    }
}
