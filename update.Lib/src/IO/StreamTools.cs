using System;
using System.IO;

namespace update.Lib.IO
{
    public static class StreamTools
    {
        /// <summary>
        /// A null stream gives null. A non-seekable stream is read to its end. A seekable stream is
        /// rewound first. A single Read is done on it, so the result is trimmed to the bytes actually read.
        /// </summary>
        public static byte[] ReadAllBytes(Stream stream)
        {
            if (stream == null)
            {
                return null;
            }

            if (!stream.CanSeek)
            {
                return StreamExtensions.ReadAllBytes(stream);
            }

            var length = stream.Length;

            if (length <= 0)
            {
                return new byte[0];
            }

            stream.Position = 0;

            var result = new byte[length];
            var read = stream.Read(result, 0, result.Length);

            if (read != result.Length)
            {
                Array.Resize(ref result, read);
            }

            return result;
        }
    }
}
