using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using update.Lib.Extensions;
using update.Lib.IO;

namespace update.Lib.Logging.Writers
{
    /// <summary>
    /// Log writer that uses a StreamWriter to write log
    /// records to a log file in the location specified.
    /// </summary>
    public class FileLogWriter : LogWriterBase, IDisposable, ISuspendableLogWriter
    {
        private bool _disposed;
        private bool _suspended;
        private string _fileName;
        /// <summary>
        /// Environment.TickCount at the last write or open. 0 means neither has happened yet, and
        /// the idle watcher then skips its check.
        /// </summary>
        private int _lastWriteMillis;
        /// <summary>
        /// Counts writes since construction. While it is 0, OpenStream treats the open as the first
        /// one and runs the startup backup or roll.
        /// </summary>
        private int _logCount;
        private int _backupRetries;
        private StreamWriter _streamWriter;
        private Thread _threadIdleWatch;
        private Encoding _encoding = Encoding.Default;

        /// <summary>
        /// Erstellt eine Log-Datei.
        /// </summary>
        public FileLogWriter()
        {
            CloseOnIdleMillis = 5000;
            AutoFlush = true;
        }

        /// <summary>
        /// Automatically Flushes a file after every write operation.
        /// </summary>
        public bool AutoFlush { get; set; }

        /// <summary>
        /// Path and file name of the log file.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentOutOfRangeException("value", "FileName must not be null or empty.");
                }
                // BuildFileName expands environment variables and resolves relative paths against
                // the application base directory.
                _fileName = BuildFileName(value);
            }
        }

        /// <summary>
        /// Gets or sets the log file's rolling mode.
        /// </summary>
        public RollingModes RollingMode { get; set; }

        /// <summary>
        /// Log file backup folder path.
        /// </summary>
        public string BackupFolder { get; set; }

        /// <summary>
        /// Maximum size in bytes after which log file will be backed up and log records
        /// will be append to a new empty log file.
        /// </summary>
        public long MaxSizeInBytes { get; set; }

        /// <summary>
        /// Closes an opened stream if no more log enties have been written.
        /// Timeout in milliseconds.
        /// Default = 5000.
        /// Dont set it to a lower value than 1000.
        /// </summary>
        public int CloseOnIdleMillis { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of log file backups that will be stored in the log directory.
        /// Set to 0 if no maximum shall be used at all.
        /// </summary>
        public int MaxBackups { get; set; }

        /// <summary>
        /// Gets or sets a flag that indicates whether log file should be compressed when backed up.
        /// </summary>
        public bool CompressBackup { get; set; }

        /// <summary>
        /// Gets or sets a value that indicates if date and time should be added to backup filename.
        /// Default is false, which means simple numbers are added to backup suffix.
        /// </summary>
        public bool IncludeDateInBackupFileName { get; set; }

        /// <summary>
        /// clean up
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Initialize the log provider based on XML settings.
        /// </summary>
        /// <param name="settingsNode">The XML settings node.</param>
        public override void Open(XmlNode settingsNode)
        {
            base.Open(settingsNode);

            // Open, Write, Flush, CloseStream and the idle watcher all lock this instance. Monitor
            // locks are reentrant, so the nested locks (Write → Flush, Write → OpenStream) do not
            // block.
            lock (this)
            {
                // get path and name of log file
                var attr = settingsNode.Attributes?["filePath"];
                if (attr == null)
                {
                    throw new ArgumentException("Failed to open log file! Missing attribute 'filePath'", "settingsNode");
                }

                FileName = BuildFileName(attr.Value);

                attr = settingsNode.Attributes["autoFlush"];
                if (attr != null)
                {
                    // Boolean.Parse throws for anything but "true" or "false" (case-insensitive).
                    AutoFlush = Boolean.Parse(attr.Value);
                }

                attr = settingsNode.Attributes["maxSizeKB"];
                if (attr != null && 0 < attr.Value.Length)
                {
                    // The value is in kilobytes: "512" → 524288 bytes. Size rolling is only
                    // switched on if no mode is set yet, and a rollingMode attribute read below
                    // can still replace it.
                    MaxSizeInBytes = 1024 * long.Parse(attr.Value);
                    if (RollingMode == RollingModes.None)
                    {
                        RollingMode = RollingModes.Size;
                    }
                }

                attr = settingsNode.Attributes["closeOnIdleTimeout"];
                if (attr != null)
                {
                    // The value is in seconds: "10" → 10000 ms. A negative value becomes positive,
                    // and 0 disables the idle watcher.
                    CloseOnIdleMillis = Math.Abs(1000 * attr.Value.TryParseInt32());
                }

                attr = settingsNode.Attributes["encoding"];
                if (attr != null)
                {
                    // Encoding.GetEncoding throws for an unknown encoding name.
                    _encoding = System.Text.Encoding.GetEncoding(attr.Value);
                }
                if (_encoding == null)
                {
                    _encoding = System.Text.Encoding.Default;
                }

                attr = settingsNode.Attributes["rollingMode"];
                RollingModes rollingMode;
                if (attr != null
                    && !string.IsNullOrWhiteSpace(attr.Value)
                    && Enum<RollingModes>.TryParse(attr.Value, out rollingMode))
                {
                    RollingMode = rollingMode;
                }

                attr = settingsNode.Attributes["compressBackup"];
                if (attr != null)
                {
                    bool compress;
                    // Any value other than a parseable "true" turns compression off.
                    CompressBackup = bool.TryParse(attr.Value, out compress) && compress;
                }

                attr = settingsNode.Attributes["maxBackups"];
                if (attr != null)
                {
                    int max;
                    // An unparseable value gives 10. Without the attribute, MaxBackups stays 0,
                    // which means no limit.
                    MaxBackups = int.TryParse(attr.Value, out max) ? max : 10;
                }

                attr = settingsNode.Attributes["backupFolder"];
                if (attr != null)
                {
                    BackupFolder = BuildAbsolutePath(attr.Value);
                }

                attr = settingsNode.Attributes["includeDateInBackupFileName"];
                if (attr != null)
                {
                    bool date;
                    IncludeDateInBackupFileName = bool.TryParse(attr.Value, out date) && date;
                }

                // open the stream
                OpenStream();

                // initialize and start idle thread
                if (CloseOnIdleMillis > 0)
                {
                    Assumes.IsNull(_threadIdleWatch);
                    // A background thread does not keep the process alive at exit.
                    _threadIdleWatch = new Thread(ThreadIdleWatch) {IsBackground = true};
                    _threadIdleWatch.Start();
                }
            }
        }

        /// <summary>
        /// flush the stream
        /// </summary>
        public void Flush()
        {
            lock (this)
            {
                if (_streamWriter != null)
                {
                    _streamWriter.Flush();
                }
            }
        }

        /// <summary>
        /// Writes out message without anykind of stacktrace
        /// </summary>
        /// <param name="message">The message to write</param>
        public override void Write(object message)
        {
            // Messages are dropped, not queued, while suspended.
            if (message == null || _suspended)
            {
                return;
            }

            lock (this)
            {
                // The idle watcher or a backup may have closed the stream, so it is reopened here.
                if (_streamWriter == null)
                {
                    OpenStream();
                }

                var line = message as string;
                _streamWriter.WriteLine(line ?? message.ToString());

                if (AutoFlush)
                {
                    Flush();
                }

                _lastWriteMillis = Environment.TickCount;
                _logCount++;

                // Size and date are checked only on every 100th write. A file can therefore pass
                // MaxSizeInBytes by up to 99 lines before it is backed up.
                if (_logCount > 0 && _logCount % 100 == 0)
                {
                    Roll();
                }
            }
        }

        /// <summary>
        /// closes the stream and idle thread
        /// </summary>
        public override void Close()
        {
            CloseStream();
            lock (this)
            {
                // Stop and remove idle thread.
                if (_threadIdleWatch != null)
                {
                    // Interrupt wakes the watcher out of Thread.Sleep with
                    // ThreadInterruptedException, which ends its loop. Join then waits at most 3
                    // seconds.
                    _threadIdleWatch.Interrupt();
                    _threadIdleWatch.Join(TimeSpan.FromSeconds(3));
                    _threadIdleWatch = null;
                }
            }
        }

        /// <summary>
        /// Closes the log file and skips all writes until <see cref="Resume"/> is
        /// being called again.
        /// </summary>
        public void Suspend()
        {
            // This releases the file handle. Resume does not reopen the file; the next Write does.
            CloseStream();
            _suspended = true;
        }

        /// <summary>
        /// Continues writing to log file.
        /// </summary>
        public void Resume()
        {
            _suspended = false;
        }

        /// <summary>
        /// opens a new file
        /// </summary>
        protected virtual void OpenStream()
        {
            // is this the first time the file is being opened in this app domain?
            if (_logCount == 0)
            {
                // Startup mode backs up any existing file unconditionally. Other modes back it up
                // only if size or date require it. _logCount stays 0 until the first write, so a
                // reopen before any write runs this again.
                if (RollingMode.HasFlag(RollingModes.Startup))
                {
                    // simulate roll! ensure old log files will be backed up
                    //  and the old big log file won't grow too large because the application restarted.
                    //  Verify mode flag 'Startup'.
                    Backup();
                }
                else
                {
                    Roll();
                }
            }

            lock (this)
            {
                Assumes.IsNull(_streamWriter);

                // open a new log file
                var newStream = new FileStream(FileName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read);

                // after a backup of the log file we must reset the creation time to indicate new date range
                if (newStream.Length == 0)
                {
                    // IsTooOld measures age from CreationTime, so an empty file gets the current
                    // time as its start.
                    newStream.Close();
                    File.SetCreationTime(FileName, DateTime.Now);
                    newStream = new FileStream(FileName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read);
                }

                // remember to write log entries at the end
                newStream.Position = newStream.Length;
                // Closing this writer also closes the FileStream it wraps.
                _streamWriter = new StreamWriter(newStream, _encoding ?? Encoding.Default);
                _lastWriteMillis = Environment.TickCount;
            }
        }

        /// <summary>
        /// checks whether the log file is too large and should be moved
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsTooLarge()
        {
            // With a stream open, its position is the size, so text still buffered in the
            // StreamWriter is not counted. With MaxSizeInBytes at 0, any existing file, even an
            // empty one, counts as too large.
            long length;
            var curWriter = _streamWriter;
            if (curWriter != null)
            {
                length = curWriter.BaseStream.Position;
            }
            else
            {
                var fileInfo = new FileInfo(FileName);
                if (!fileInfo.Exists)
                {
                    return false;
                }

                length = fileInfo.Length;
            }

            return length >= MaxSizeInBytes;
        }

        /// <summary>
        /// Log file is used for up to one day.
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsTooOld()
        {
            var fileInfo = new FileInfo(FileName);
            if (!fileInfo.Exists)
            {
                return false;
            }

            // The file rolls at the first midnight after its creation. A file created at 23:50 is
            // already too old ten minutes later.
            return DateTime.Now >= fileInfo.CreationTime.Date.AddDays(1);
        }

        /// <summary>
        /// closes a file
        /// </summary>
        protected virtual void CloseStream()
        {
            lock (this)
            {
                if (_streamWriter != null)
                {
                    _streamWriter.Close();
                    _streamWriter = null;
                }
            }
        }

        /// <summary>
        /// If the file is opened and have no more log enties to write to it, then close the file
        /// after <see cref="CloseOnIdleMillis"/>.
        /// </summary>
        protected virtual void ThreadIdleWatch()
        {
            try
            {
                // The check runs every 5 seconds, so the file closes between CloseOnIdleMillis and
                // CloseOnIdleMillis + 5 s after the last write.
                var interval = TimeSpan.FromSeconds(5);  // Do not set less than 3 seconds.
                while (true)
                {
                    Thread.Sleep(interval);
                    if (_lastWriteMillis != 0)
                    {
                        // The int subtraction still gives the elapsed time after TickCount wraps
                        // around, as long as less than about 24.8 days have passed.
                        if (Environment.TickCount - _lastWriteMillis >= CloseOnIdleMillis)
                        {
                            // The idle check runs outside the lock, so a write can land just
                            // before the close. That is harmless because the next Write reopens
                            // the file.
                            lock (this)
                            {
                                CloseStream();
                            }
                        }
                    }
                }
            }
            catch (ThreadInterruptedException)
            {
                // Intentionally left empty
            }
            catch (ThreadAbortException)
            {
                // Intentionally left empty
            }
        }

        /// <summary>
        /// clean up
        /// </summary>
        /// <param name="disposing">flase if called from GC</param>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Is disposed by Close() method.")]
        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose path does work. A second call returns at once.
            if (_disposed || !disposing)
            {
                return;
            }

            // stop idle thread
            Close();

            _disposed = true;
        }

        /// <summary>
        /// Rolls the log file, if necessary.
        /// </summary>
        private void Roll()
        {
            if (NeedsBackup())
            {
                Backup();
            }
        }

        private bool NeedsBackup()
        {
            // is it time to Backup on size?
            var isTooLarge = false;
            // The size and date conditions combine: either one alone triggers a backup.
            if (RollingMode.HasFlag(RollingModes.Size))
            {
                isTooLarge = IsTooLarge();
            }

            // is it time to Backup on date?
            if (RollingMode.HasFlag(RollingModes.Date))
            {
                isTooLarge = isTooLarge || IsTooOld();
            }

            return isTooLarge;
        }

        /// <summary>
        /// Compresses the specified file and stores the archive in a <c>.gz</c> file at given path using
        /// the best compression rate possible.
        /// </summary>
        /// <param name="fileToCompress">FileInfo object that contains the log file to compress.</param>
        /// <param name="archivePath">Path an name of the archive file (.gz) that will be created.</param>
        public static void Compress(FileInfo fileToCompress, string archivePath)
        {
            // Open and read log file.
            using (var originalFileStream = fileToCompress.OpenRead())
            {
                // Create compressed log file archive.
                using (var compressedFileStream = File.Create(archivePath))
                {
                    // Create compression stream and pass the compressed file to it.
                    using (var compressionStream = new GZipStream(
                        compressedFileStream,
                        CompressionLevel.Optimal))
                    {
                        // The gzip trailer is written when compressionStream is disposed. The
                        // archive is only complete once the innermost using block ends.
                        originalFileStream.CopyTo(compressionStream);
                    } // using: compressionStream
                } // using: compressedFileStream
            } // using: originalFileStream
        }

        /// <summary>
        /// The file is closed first because this writer's own handle, opened without
        /// FileShare.Delete, would make the move or delete fail.
        /// </summary>
        private void Backup()
        {
            // Close log file.
            CloseStream();

            try
            {
                var file = new FileInfo(FileName);
                if (!file.Exists)
                {
                    // File does not exist. Nothing needs to be backed up.
                    return;
                }

                string backupFileName;
                if (CompressBackup)
                {
                    // Compress log file. The original file will be replaced by a GZIP compressed file.
                    backupFileName = BuildBackupName(FileName, ".gz");
                    // The original is deleted only after compression succeeded. If Compress
                    // throws, the log stays in place and the next roll tries again.
                    Compress(file, backupFileName);

                    // Delete log file.
                    File.Delete(FileName);
                }
                else
                {
                    backupFileName = BuildBackupName(FileName, ".bak");
                    // File.Move throws if the target exists, so a backup with the same name is
                    // removed first.
                    if (File.Exists(backupFileName))
                    {
                        File.Delete(backupFileName);
                    }

                    File.Move(FileName, backupFileName);
                }

                _backupRetries = 0;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "An attempt to backup log file '{0}' failed with an exception.\n{1}", FileName, ex),
                    "LOGGING");

                // Other exceptions are swallowed. On the fourth failure in a row, rolling is
                // switched off for the rest of this writer's life.
                if (ex.IsCorruptingState())
                {
                    throw;
                }

                _backupRetries++;
                if (_backupRetries > 3)
                {
                    RollingMode = RollingModes.None;
                }
            }
        }

        private string BuildBackupName(string fileName, string backupExtension)
        {
            var backupFolder = BackupFolder ?? Path.GetDirectoryName(fileName);
            Assumes.NotNull(backupFolder);

            var onlyFileName = Path.GetFileNameWithoutExtension(fileName);
            var backupPattern = onlyFileName + "*" + backupExtension;

            // Old backups are deleted before the new name is chosen, leaving room for the backup
            // about to be written.
            var filesFound = OrganizeExistingBackups(backupFolder, backupPattern);

            string suffix;
            if (IncludeDateInBackupFileName)
            {
                // The suffix uses local time to the second. Two backups within the same second get
                // the same name.
                suffix = "-" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
            }
            else
            {
                var max = filesFound.Count == 0 ? 0 : filesFound.Max(GetNumericBackupQualifier);
                suffix = max > 0 ? "-" + (max + 1).ToString(CultureInfo.InvariantCulture) : string.Empty;
            }

            var logExt = Path.GetExtension(fileName);
            // ".gz" keeps the log's extension ("update.log" → "update-2.log.gz"), while ".bak"
            // replaces it ("update-2.bak").
            var backupExt = backupExtension.Equals(".gz") && !string.IsNullOrEmpty(logExt)
                ? logExt + backupExtension
                : backupExtension;

            return Path.Combine(backupFolder, onlyFileName + suffix + backupExt);
        }

        private IList<FileInfo> OrganizeExistingBackups(string folder, string pattern)
        {
            var dir = new DirectoryInfo(folder);
            // The list is sorted oldest first by LastWriteTime, so deletions below remove the
            // oldest backups.
            var files = dir.EnumerateFiles(pattern).OrderBy(fi => fi.LastWriteTime).ToList();

            // Delete files which exceed the backup limit
            if (MaxBackups > 0)
            {
                // The +1 leaves room for the new backup. With MaxBackups 10 and 12 files, 3 are
                // deleted, leaving 9, and the new one makes 10.
                var numToDel = files.Count - MaxBackups + 1;
                if (numToDel > 0)
                {
                    for (var i = 0; i < numToDel; i++)
                    {
                        File.Delete(files[i].FullName);
                    }

                    files.RemoveRange(0, numToDel);
                }
            }

            return files;
        }

        private static int GetNumericBackupQualifier(FileSystemInfo fileInfo)
        {
            var fileName = Path.GetFileNameWithoutExtension(fileInfo.Name);
            // Compressed backups keep the log's extension before ".gz", so it is removed as well.
            if (string.Equals(fileInfo.Extension, ".gz", StringComparison.OrdinalIgnoreCase))
            {
                fileName = Path.GetFileNameWithoutExtension(fileName);
            }
            var index = fileName.LastIndexOf("-", StringComparison.Ordinal);
            // A name without a dash is the plain first backup and counts as 1.
            return index < 0 ? 1 : fileName.Substring(index + 1).TryParseInt32(-1);
        }

        private static string BuildFileName(string fileName)
        {
            fileName = BuildAbsolutePath(fileName);

            var directory = Path.GetDirectoryName(fileName);
            if (directory == null)
            {
                throw new InvalidOperationException();
            }

            FileSystemTools.AssertPath(directory);

            return fileName;
        }

        private static string BuildAbsolutePath(string filePath)
        {
            filePath = Environment.ExpandEnvironmentVariables(filePath);
            if (!Path.IsPathRooted(filePath))
            {
                // relative paths are resolved against the application's base directory
                filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, filePath);
            }
            return filePath;
        }
    }
}
