using System;
using System.IO;
using System.Security.Cryptography;

namespace update.Lib.Cryptography
{
    public static class Checksums
    {
        /// <summary>
        /// The MD5 of the file as lower-case hex. With <paramref name="useMd5File"/> a checksum stored
        /// beside the file in "&lt;file&gt;.md5" is taken instead of reading the file.
        /// </summary>
        public static string GetMd5(string fileName, bool useMd5File)
        {
            if (useMd5File && HasMd5File(fileName))
            {
                var text = File.ReadAllText(fileName + ".md5").Trim();
                var end = text.IndexOfAny(new[] { ' ', '\t', '\r', '\n' });
                return (end < 0 ? text : text.Substring(0, end)).ToLowerInvariant();
            }

            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(fileName))
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty).ToLowerInvariant();
            }
        }

        public static bool HasMd5File(string fileName)
        {
            return File.Exists(fileName + ".md5");
        }
    }
}
