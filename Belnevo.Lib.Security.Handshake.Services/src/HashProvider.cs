/*
 * Turns a string into the lowercase hexadecimal SHA-256 digest of its UTF-8 bytes.
 */
#region Using Directives

using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Belnevo.Lib.Security.Handshake.Contract;

#endregion

namespace Belnevo.Lib.Security.Handshake.Services
{
    public class HashProvider : IHashProvider
    {
        public string CreateHash(string data)
        {
            byte[] rawBase64Bytes = Encoding.UTF8.GetBytes(data);

            using(SHA256Managed sha = new SHA256Managed())
            {
                // Each of the 32 digest bytes becomes two hex digits, so the result is always 64
                // characters.
                return sha.ComputeHash(rawBase64Bytes).Aggregate(string.Empty, (current, x) => current + string.Format("{0:x2}", x));
            }
        }
    }
}
