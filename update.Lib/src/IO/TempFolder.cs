/*
 * Wraps an existing absolute directory for temporary files, builds paths inside it, saves streams
 * into it, and by default deletes the whole directory on Dispose. The constructor checks for null,
 * existence and rootedness in that order. Purge is virtual, so a subclass decides what Dispose
 * removes.
 */
using System;
using System.Globalization;
using System.IO;
using update.Lib.Contracts.IO;

namespace update.Lib.IO
{
    public class TempFolder : IDisposable, ITempFolder
    {
        private readonly string _path;
        private readonly bool _purgeOnDispose;
        private bool _isDisposed;

        public TempFolder(string path)
            : this(path, true)
        {
        }

        public TempFolder(string path, bool purgeOnDispose)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            if (!Directory.Exists(path))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "the directory '{0}' does not exist.", path), "path");
            }
            if (!System.IO.Path.IsPathRooted(path))
            {
                throw new ArgumentException("You need to provide an absolute path.", "path");
            }
            _path = path;
            _purgeOnDispose = purgeOnDispose;
        }

        public string Path
        {
            get { return _path; }
        }

        public string BuildPath(string fileName)
        {
            // Path.Combine returns a rooted fileName unchanged, so the result lies inside the
            // folder only for relative names.
            return System.IO.Path.Combine(_path, fileName);
        }

        public void Save(Stream inputStream, string fileName)
        {
            var path = System.IO.Path.Combine(_path, fileName);
            var directory = System.IO.Path.GetDirectoryName(path);
            // Subfolders named in fileName are created first, and an existing file is overwritten.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            const int bufferSize = 1024 * 16;
            using (var fileStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                var buffer = new byte[bufferSize];
                for (;;)
                {
                    // Copies from the input's current position in 16 KiB chunks and leaves the
                    // input stream open.
                    var count = inputStream.Read(buffer, 0, buffer.Length);
                    if (0 >= count)
                    {
                        break;
                    }
                    fileStream.Write(buffer, 0, count);
                }
            }
        }

        public virtual void Purge()
        {
            // Deletes the folder itself recursively, not just its contents.
            Directory.Delete(_path, true);
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (!_isDisposed)
            {

                // Purging happens only on an explicit Dispose, never from the finalizer, and at
                // most once, because _isDisposed is set after the first call completes.
                if (isDisposing && _purgeOnDispose)
                {
                    Purge();
                }
            }
            _isDisposed = true;
        }

        ~TempFolder()
        {
            Dispose(false);
        }

        #endregion
    }
}
