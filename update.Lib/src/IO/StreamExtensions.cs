/*
 * Small Stream helpers for copying, rewinding, writing whole arrays or their tails, and reading
 * bytes, whole contents or a 32-bit integer. WriteTo builds on CopyTo and ReadInt32 on ReadBytes,
 * and SmartStream.GetBuffer uses Rewind and ReadAllBytes.
 */
using System;
using System.IO;
using System.IO.Compression;
using update.Lib.Contracts.Annotations;

namespace update.Lib.IO
{
    public static class StreamExtensions
    {
        /// <summary>
        /// Copies from the source's current position to its end in 16 KiB chunks. Where Stream has
        /// its own CopyTo(Stream), a call written as source.CopyTo(destination) binds to that
        /// instance method instead of this one.
        /// </summary>
        public static void CopyTo(this Stream source, Stream destination)
        {
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            var buffer = new byte[0x4000];
            while (true)
            {
                var count = source.Read(buffer, 0, buffer.Length);
                if (count <= 0)
                {
                    break;
                }
                destination.Write(buffer, 0, count);
            }
        }

        /// <summary>
        /// Sets the stream position to zero.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public static void Rewind(this Stream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
        }

        public static void WriteTo(this Stream stream, string filePath)
        {
            // FileMode.Create truncates an existing file, and the stream is copied from its
            // current position.
            using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                stream.CopyTo(fs);
            }
        }

        public static void Write(this Stream stream, byte[] value)
        {
            stream.Write(value, 0, value.Length);
        }

        public static void Write(this Stream stream, byte[] value, int startAt)
        {
            stream.Write(value, startAt, (value.Length - startAt));
        }

        [NotNull]
        public static byte[] ReadBytes(this Stream stream, int count)
        {
            var buffer = new byte[count];
            // A single Read may return fewer bytes than asked; the array is shrunk to the bytes
            // that arrived, and null is returned at the end of the stream.
            var n = stream.Read(buffer, 0, count);
            if (n <= 0)
            {
                return null;
            }
            if (n < count)
            {
                Array.Resize(ref buffer, n);
            }
            return buffer;
        }

        [NotNull]
        public static byte[] ReadAllBytes([NotNull] this Stream input)
        {
            // For a seekable input, the capacity is preset to Length so the MemoryStream need not
            // grow; the final zero-byte Write changes nothing.
            using (var buffer = new MemoryStream(input.CanSeek ? (int)input.Length : 0))
            {
                byte[] temp = new byte[4096];

                int n;
                do
                {
                    n = input.Read(temp, 0, temp.Length);
                    buffer.Write(temp, 0, n);
                } while (n != 0);

                return buffer.ToArray();
            }
        }

        public static int ReadInt32(this Stream stream)
        {
            var buffer = stream.ReadBytes(4);
            // BitConverter uses the machine's byte order, and fewer than four bytes read makes it
            // throw.
            return BitConverter.ToInt32(buffer, 0);

        }
    }
}
