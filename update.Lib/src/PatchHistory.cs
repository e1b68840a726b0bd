/*
 * Reads an XML patch history file and takes the fields of its first CurrentVersion element as a
 * text summary and its VersionNumber as the latest version. It raises LatestPatchVersionChanged
 * when that version differs from the previous read. The constructor performs the first read. With
 * AutoUpdate, a FileSystemWatcher on the file only marks the data stale, and the next property
 * getter re-reads it under a lock. File and XML errors are caught; they set HasErrorOccurred and,
 * with IncludeErrorMessages, replace the summary with the message.
 */
using System;
using System.IO;
using System.Xml;
using update.Lib.Contracts.Annotations;

namespace update.Lib
{
    public class PatchHistory : IDisposable
    {
        /// <summary>
        /// Created only when AutoUpdate is set; otherwise it stays null.
        /// </summary>
        private readonly FileSystemWatcher _fileSystemWatcher;
        private readonly PatchHistoryOptions _options;
        private readonly string _fileName;
        private bool _disposed;
        private bool _errorOccurred;
        /// <summary>
        /// Set by watcher events and cleared after each read; it decides whether a getter re-reads
        /// the file.
        /// </summary>
        private bool _isReReadRequired;
        private string _latestPatchVersion;
        /// <summary>
        /// Holds the summary text from the last read, an empty string, or an error message when
        /// IncludeErrorMessages is set.
        /// </summary>
        private string _patchHistoryText;


        protected PatchHistory(string fileName, PatchHistoryOptions options)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");
            if (fileName.Length <= 0) throw new ArgumentException("Argument 'fileName' must not be empty.");

            _fileName = fileName;
            _options = options;

            // The first read happens before any watcher exists, so the properties are populated
            // whether or not AutoUpdate is set.
            ReadPatchHistory(true);

            if ((_options & PatchHistoryOptions.AutoUpdate) != 0)
            {
                // The path is resolved once here, and the watcher filters on that file name within
                // its directory. A directory that does not exist makes the FileSystemWatcher
                // constructor throw.
                var filePath = BuildPath();
                _fileSystemWatcher = new FileSystemWatcher(Path.GetDirectoryName(filePath), Path.GetFileName(filePath));
                _fileSystemWatcher.Changed += FsWatcherEventHandler;
                _fileSystemWatcher.Created += FsWatcherEventHandler;
                _fileSystemWatcher.Deleted += FsWatcherEventHandler;
                _fileSystemWatcher.EnableRaisingEvents = true;
            }
        }


        /// <summary>
        /// Each getter below, apart from Options, first applies any pending re-read, so reading one
        /// can raise LatestPatchVersionChanged on the caller's thread.
        /// </summary>
        public bool HasErrorOccurred
        {
            get
            {
                AssertPatchHistoryIsRead();

                return _errorOccurred;
            }
        }

        public PatchHistoryOptions Options
        {
            get { return _options; }
        }

        public string LatestPatchVersion
        {
            get
            {
                AssertPatchHistoryIsRead();

                return _latestPatchVersion;
            }
        }

        public bool IsEmpty
        {
            get
            {
                AssertPatchHistoryIsRead();

                return string.IsNullOrEmpty(_patchHistoryText);
            }
        }

        public string History
        {
            get
            {
                AssertPatchHistoryIsRead();

                return _patchHistoryText;
            }
        }


        public event EventHandler<EventArgs> LatestPatchVersionChanged;


        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }


        public static PatchHistory CreateInstance([NotNull] string fileName)
        {
            return new PatchHistory(fileName, PatchHistoryOptions.None);
        }

        public static PatchHistory CreateInstance([NotNull] string fileName, PatchHistoryOptions options)
        {
            return new PatchHistory(fileName, options);
        }


        protected virtual void Dispose(bool disposing)
        {
            // Only the managed watcher needs releasing, so a call with disposing false and any
            // repeated call do nothing.
            if (!disposing || _disposed) return;

            if (_fileSystemWatcher != null)
                _fileSystemWatcher.Dispose();

            _disposed = true;
        }


        /// <summary>
        /// Watcher events arrive on another thread, and this handler only sets the flag. Nothing is
        /// re-read and no event is raised until a property getter is next called.
        /// </summary>
        private void FsWatcherEventHandler(object sender, FileSystemEventArgs e)
        {
            _isReReadRequired = true;
        }

        private void AssertPatchHistoryIsRead()
        {
            ReadPatchHistory(false);
        }

        private void ReadPatchHistory(bool forceReRead)
        {
            lock (this)
            {
                // Getters pass false, so they re-read only after a watcher event; the constructor
                // passes true to read unconditionally.
                if (!forceReRead && !_isReReadRequired) return;

                var newVersion = ParseLatestPatchHistory();
                // The first read runs in the constructor, before any handler can subscribe. A
                // change from a version to null does raise it.
                var changed = string.CompareOrdinal(_latestPatchVersion, newVersion) != 0;
                _latestPatchVersion = newVersion;

                if (changed && LatestPatchVersionChanged != null)
                    LatestPatchVersionChanged(this, EventArgs.Empty);

                _isReReadRequired = false;
            }
        }

        private string ParseLatestPatchHistory()
        {
            // Resets state so that each read reports only its own outcome; OnParsingError may then
            // overwrite the text.
            _errorOccurred = false;
            _patchHistoryText = string.Empty;

            try
            {
                var s = BuildPath();
                // A missing file counts as an error and yields a null version.
                if(!File.Exists(s))
                {
                    OnParsingError(string.Format("The patch history file '{0}' was not found.", _fileName));
                    return null;
                }
                var xml = File.ReadAllText(s);

                var xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(xml);

                // The tag is searched anywhere in the document, and only the first match is used.
                var list = xmlDocument.GetElementsByTagName("CurrentVersion");
                if (list.Count > 0)
                {
                    var node = list[0];

                    // A missing child element becomes null, which string.Format prints as empty.
                    // InnerXml returns the markup of nested elements as raw text.
                    var versionNumber = node["VersionNumber"] == null ? null : node["VersionNumber"].InnerXml;
                    var patchDate = node["PatchDate"] == null ? null : node["PatchDate"].InnerXml;
                    var servicePack = node["ServicePack"] == null ? null : node["ServicePack"].InnerXml;
                    var shortDescription = node["ShortDescription"] == null ? null : node["ShortDescription"].InnerXml;
                    var patchVersion = node["PatchVersion"] == null ? null : node["PatchVersion"].InnerXml;

                    _patchHistoryText =
                        string.Format(
                            "Current version: {0}\nPatch date: {1}\nService pack: {2}\nShort description: {3}\nPatch version:{4}",
                            versionNumber, patchDate, servicePack, shortDescription, patchVersion);

                    // Only VersionNumber feeds LatestPatchVersion; PatchVersion appears only in
                    // the summary text.
                    return versionNumber;
                }

                // A well-formed file without CurrentVersion is not an error: the text is empty,
                // the version is null and the error flag stays clear.
                _patchHistoryText = string.Empty;
                return null;
            }
            catch (Exception ex)
            {
                // Any exception, such as malformed XML or an unreadable file, becomes an error
                // message here.
                OnParsingError(string.Format("Could not read patch history file '{0}'.\n{1}", _fileName, ex.Message));
                return null;
            }
        }

        private string BuildPath()
        {
            var s = _fileName;
            // %NAME% references are expanded first, and a relative result is resolved against the
            // application base directory, not the current working directory.
            s = Environment.ExpandEnvironmentVariables(s);

            if (Path.IsPathRooted(s)) return s;
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, s);
        }

        private void OnParsingError(string message)
        {
            _errorOccurred = true;

            // Without this option the text stays empty after an error, so IsEmpty is true and only
            // HasErrorOccurred reveals the failure.
            if ((_options & PatchHistoryOptions.IncludeErrorMessages) != 0)
                _patchHistoryText = message;
        }
    }
}
