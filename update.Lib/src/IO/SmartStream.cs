/*
 * A read/write Stream that keeps its data in a MemoryStream until it grows past MemoryThreshold,
 * and from then on in a temporary file that is deleted when closed. IsInMemory picks the backing
 * stream, and every Stream member forwards to the current one. Write is the only place that
 * switches, and it switches once: the content moves to the file and the memory stream is disposed.
 * The constructor that takes a Stream copies the whole source in through Write, so it switches in
 * the same way.
 */
using System;
using System.IO;

namespace update.Lib.IO
{
    public sealed class SmartStream : Stream
    {
        /// <summary>
        /// Buffer size of the temporary FileStream, 10 KiB.
        /// </summary>
        private const int BufferSize = 1024 * 10;
        private readonly MemoryStream _memoryStream;
        private FileStream _fileStream;
        /// <summary>
        /// Defaults to 10 MiB and is read only by Write and by WriteTo, which uses a buffer of this
        /// size in file mode.
        /// </summary>
        private long _memoryThreshold = 1024 * 1024 * 10;

        public SmartStream()
        {
            _memoryStream = new MemoryStream();
            IsInMemory = true;
        }

        public SmartStream(Stream stream)
            : this()
        {
            Init(stream);
        }

        public bool IsInMemory { get; private set; }
        public long MemoryThreshold
        {
            get { return _memoryThreshold; }
            set { _memoryThreshold = value; }
        }
        public bool KeepOpen { get; set; }

        /// <summary>
        /// Reads the source from its current position until Read returns 0, using a buffer as large
        /// as the source's Length capped at int.MaxValue. An empty source gives a zero-length
        /// buffer and stops at once, and a non-seekable source makes Length throw.
        /// </summary>
        private void Init(Stream stream)
        {
            var length = Math.Min(stream.Length, int.MaxValue);

            var buffer = new byte[length];
            int r;
            while ((r = stream.Read(buffer, 0, buffer.Length)) != 0)
            {
                Write(buffer, 0, r);
            }
        }

        /// <summary>
        /// On explicit disposal both backing streams are disposed; after a switch the memory stream
        /// is disposed again, which MemoryStream tolerates.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (!disposing)
            {
                return;
            }
            if (_memoryStream != null)
            {
                _memoryStream.Dispose();
            }
            if (_fileStream != null)
            {
                _fileStream.Dispose();
            }
        }

        private void CreateFileStream()
        {
            // Path.GetTempFileName creates an empty file, so OpenOrCreate opens it, and
            // DeleteOnClose removes it when the FileStream closes.
            string tempFilePath = Path.GetTempFileName();
            _fileStream = new FileStream(tempFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite, BufferSize,
                                         FileOptions.DeleteOnClose);

            _memoryStream.Seek(0, SeekOrigin.Begin);
            // WriteTo copies the whole memory buffer regardless of Position and leaves the file's
            // position at the end of the copied data, where the next Write continues.
            _memoryStream.WriteTo(_fileStream);

            _memoryStream.Close();
            _memoryStream.Dispose();

            // From here on every member uses _fileStream, with no way back to memory.
            IsInMemory = false;
        }

        /// <summary>
        /// With KeepOpen set, only force = true closes the backing stream. Stream.Dispose calls
        /// Close, so disposing also ends up in Close(false).
        /// </summary>
        public void Close(bool force)
        {
            if (KeepOpen && !force)
            {
                return;
            }
            if (IsInMemory)
            {
                _memoryStream.Close();
            }
            else
            {
                _fileStream.Close();
            }
        }

        #region Overrides of Stream

        public override bool CanRead
        {
            get
            {
                return IsInMemory ? _memoryStream.CanRead : _fileStream.CanRead;
            }
        }

        public override bool CanSeek
        {
            get
            {
                return IsInMemory ? _memoryStream.CanSeek : _fileStream.CanSeek;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return IsInMemory ? _memoryStream.CanWrite : _fileStream.CanWrite;
            }
        }

        public override long Length
        {
            get
            {
                return IsInMemory ? _memoryStream.Length : _fileStream.Length;
            }
        }

        public override long Position
        {
            get
            {
                return IsInMemory ? _memoryStream.Position : _fileStream.Position;
            }
            set
            {
                if (IsInMemory)
                {
                    _memoryStream.Position = value;
                }
                else
                {
                    _fileStream.Position = value;
                }
            }
        }

        public override void Flush()
        {
            if (IsInMemory)
            {
                _memoryStream.Flush();
            }
            else
            {
                _fileStream.Flush();
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return IsInMemory ? _memoryStream.Seek(offset, origin) : _fileStream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            if (IsInMemory)
            {
                _memoryStream.SetLength(value);
            }
            else
            {
                _fileStream.SetLength(value);
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return IsInMemory ? _memoryStream.Read(buffer, offset, count) : _fileStream.Read(buffer, offset, count);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // The whole array's Length, not count, is compared with the threshold, so a single
            // large array goes straight to the file.
            if (IsInMemory && buffer.Length > _memoryThreshold)
                CreateFileStream();

            if (IsInMemory)
            {
                _memoryStream.Write(buffer, offset, count);
                // With the default 10 MiB threshold, three 4 MiB writes hold 12 MiB in memory
                // after the third, which then switches to the file.
                if (_memoryStream.Length > _memoryThreshold)
                    CreateFileStream();
            }
            else
            {
                _fileStream.Write(buffer, offset, count);
            }
        }

        public override void Close()
        {
            Close(false);
        }

        #endregion

        public void WriteTo(Stream stream)
        {
            if (IsInMemory)
            {
                _memoryStream.WriteTo(stream);
            }
            else
            {
                // The file is read from the current Position to its end in MemoryThreshold-sized
                // chunks, leaving Position at the end, whereas the in-memory branch writes
                // everything regardless of Position.
                var buffer = new byte[_memoryThreshold];
                int r;
                while ((r = Read(buffer, 0, buffer.Length)) != 0)
                {
                    stream.Write(buffer, 0, r);
                }
            }
        }

        /// <summary>
        /// In memory, this returns the MemoryStream's internal array, which can be longer than
        /// Length. From the file, it returns the whole content, Length bytes, leaving Position where
        /// it was, as in memory.
        /// </summary>
        public byte[] GetBuffer()
        {
            if (IsInMemory)
            {
                return _memoryStream.GetBuffer();
            }
            else
            {
                var position = _fileStream.Position;
                _fileStream.Rewind();
                var buffer = _fileStream.ReadAllBytes();
                _fileStream.Position = position;
                return buffer;
            }
        }
    }
}
