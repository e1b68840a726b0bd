namespace Belnevo.Common.Utils
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    public static class StringExtensions
    {
        /// <summary>
        /// Uses the Utf8 encoding scheme to convert the string object to a GUID from its md5 hash.
        /// </summary>
        public static Guid Md5(this string item)
        {
            return item.Md5(Encoding.UTF8);
        }

        public static Guid Md5(this string item, Encoding encoding)
        {
            using (var md5 = MD5.Create())
            {
                // The 16-byte MD5 digest exactly fills a Guid. The same text with the same
                // encoding always maps to the same Guid.
                return new Guid(md5.ComputeHash(encoding.GetBytes(item)));
            }
        }
    }
}
