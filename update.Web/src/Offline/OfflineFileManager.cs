/*
 * Works out which offline update files a client station still has to download, and records which
 * ones it has downloaded. GetAllFiles collects candidate files for each requested file type from
 * the directory that GetDirectoryForType maps the type to, then filters and de-duplicates them.
 * GetFiles and GetAvailabilityInfo then drop the files already listed in the station's
 * downloadAcknowledge.xml manifest. AcknowledgeFile appends to that manifest and UpdateTimestamp
 * rewrites it. An instance holds only settings, a temp folder and an optional log, so
 * acknowledgment state lives on disk and each read loads the XML again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.IO;
using update.Lib.Cryptography;
using update.Lib.IO;
using update.Lib.Logging;
using update.Lib.Xml;
using update.Web.Contracts.Offline;
using Enum = System.Enum;

namespace update.Web.Offline
{
    public class OfflineFileManager
    {
        /// <summary>
        /// Supplies the communication root, the global patch directory and the optional exclude
        /// pattern, which together decide where files are looked up and which are offered.
        /// </summary>
        private readonly IOfflineServerSettings _settings;
        /// <summary>
        /// Root for the Configuration file type, the only type that does not depend on the station
        /// number.
        /// </summary>
        private readonly ITempFolder _tempFolder;

        /// <summary>
        /// Kept lowercase because IsPatch lowercases the extension before looking it up.
        /// </summary>
        private static readonly string[] _patchExtensions = { ".exe", ".msi", ".msp" };

        public OfflineFileManager(IOfflineServerSettings settings, ITempFolder tempFolder)
        {
            _settings = settings;
            _tempFolder = tempFolder;
        }

        /// <summary>
        /// Optional; when null, files dropped by the exclude pattern are removed without a log
        /// entry.
        /// </summary>
        public IFacilityLog Log { get; set; }

        #region IOfflineFileManager

        /// <summary>
        /// Hashes are computed here because a file counts as downloaded only when its name
        /// (ignoring case), type and MD5 all match an acknowledgment, so a changed file with the
        /// same name is offered again. The result is ordered by CompareFiles, which puts top-level
        /// patches first.
        /// </summary>
        public IEnumerable<BrowsedFile> GetFiles(int stationNumber, OfflineFileTypes fileTypes, string launcherVersion)
        {

            var files = GetAllFiles(stationNumber, fileTypes, true, launcherVersion).ToList();
            var acknowledgedFiles = GetAcknowledgedFiles(stationNumber).ToArray();

            files.RemoveAll(file => acknowledgedFiles.Any(acknowledged =>
                string.Compare(acknowledged.FileName, file.FileName, StringComparison.OrdinalIgnoreCase) == 0 &&
                acknowledged.FileType == file.FileType &&
                acknowledged.Md5Checksum == file.Md5Checksum));

            files.Sort(CompareFiles);

            return files;
        }


        /// <summary>
        /// Counts what is still to be downloaded without hashing every file up front. Files are
        /// paired with acknowledgments by name and type only, and VerifyAcknowledge decides,
        /// hashing only when no timestamp matches.
        /// </summary>
        public IUpdateAvailabilityInfo GetAvailabilityInfo(int stationNumber, OfflineFileTypes fileTypes, string launcherVersion)
        {
            var acknowledgedFiles = GetAcknowledgedFiles(stationNumber).ToArray();
            var fileList = GetAllFiles(stationNumber, fileTypes, false, launcherVersion).ToArray();

            var acknowledgements = fileList.ToDictionary(
                file => file,
                file => acknowledgedFiles.Where(acknowledged =>
                    string.Compare(acknowledged.FileName, file.FileName, StringComparison.OrdinalIgnoreCase) == 0 &&
                    acknowledged.FileType == file.FileType).ToArray());

            var info = new UpdateAvailabilityInfo();

            foreach (var file in fileList)
            {
                AcknowledgedFile[] acknowledgedFile;

                // A file with no acknowledgment of the same name and type, or whose
                // acknowledgments fail verification, adds to FileCount and TotalBytes.
                if (acknowledgements.TryGetValue(file, out acknowledgedFile) &&
                    VerifyAcknowledge(stationNumber, file, acknowledgedFile))
                    continue;

                info.FileCount++;
                info.TotalBytes += file.FileLength;
                // fileList is not sorted here, so when several launcher patches are pending,
                // Version comes from whichever one is enumerated last.
                if ((file.FileType & OfflineFileTypes.LauncherPatch) == OfflineFileTypes.LauncherPatch)
                {
                    info.HasLauncherPatches = true;
                    info.Version = Launcher.LauncherPatches.ToVersion(file.FileName).ToString();
                }
            }

            return info;
        }

        [CanBeNull]
        public string GetFullPath(string fileName, OfflineFileTypes fileType, int stationNumber)
        {
            // Null when the type has no resolvable directory, for example a Patch request with
            // station number 0.
            var directory = GetDirectoryForType(fileType, stationNumber);
            return directory != null ? PathTools.RestrainedCombinePath(directory, fileName) : null;
        }

        /// <summary>
        /// Each call appends a new File entry, even for a file already listed, so the manifest can
        /// hold several entries per name; readers match against all of them.
        /// </summary>
        public void AcknowledgeFile(AcknowledgedFile file, int stationNumber)
        {
            var filePath = GetAcknowledgeManifestPath(stationNumber);

            // Null means that no communication path is set or that the station number is not
            // positive, so there is nowhere to store the manifest.
            if (filePath == null)
                throw new BusinessLogicException(ErrorUid.Unspecified, 
                    string.Format(CultureInfo.InvariantCulture, "Cannot acknowledge the download for station {0}. Check the corresponding configuration.", stationNumber));

            var doc = new XmlDocument();
            XmlElement acknowledgedFiles;

            if (File.Exists(filePath))
            {
                doc.Load(filePath);
                acknowledgedFiles = doc.SelectSingleNode("/FileSynchronization/AcknowledgedFiles") as XmlElement;
            }
            else
            {
                // First acknowledgment for this station: build the
                // FileSynchronization/Identification/AcknowledgedFiles skeleton that the readers
                // later query by XPath.
                var root = doc.CreateElement("FileSynchronization");
                var identification = doc.CreateElement("Identification");
                identification.SetAttribute("StationNumber", stationNumber.ToString(CultureInfo.InvariantCulture));

                acknowledgedFiles = doc.CreateElement("AcknowledgedFiles");

                root.AppendChild(identification);
                root.AppendChild(acknowledgedFiles);
                doc.AppendChild(root);
            }

            // Reached only when an existing manifest lacks the AcknowledgedFiles element; an entry
            // appended anywhere else would be invisible to the XPath readers.
            if (acknowledgedFiles == null)
                throw new BusinessLogicException(ErrorUid.Unspecified,
                String.Format(CultureInfo.InvariantCulture, "The download acknowledgment file for the station {0} is corrupted.", stationNumber));

            var element = doc.CreateElement("File");
            element.SetAttribute("Name", file.FileName);
            element.SetAttribute("FileType", file.FileType.ToString());
            element.SetAttribute("MD5", file.Md5Checksum);
            // VerifyAcknowledge compares LastWriteTime first, so a stored value lets later checks
            // skip hashing; DownloadAcknowledge records when the acknowledgment was written.
            element.SetAttribute("LastWriteTime", XmlConvert.ToString(file.LastWriteTime, XmlDateTimeSerializationMode.Utc));
            element.SetAttribute("DownloadAcknowledge", XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Utc));
            
            acknowledgedFiles.AppendChild(element);

            doc.Save(filePath);
        }

        #endregion

        #region Directory and path utilities 

        /// <summary>
        /// Walks each distinct flag value set in fileTypes and lists that type's directory
        /// recursively. Each file becomes a BrowsedFile whose FileName is relative to the type's
        /// directory. computeHashes is passed on to SetFromFile.
        /// </summary>
        private IEnumerable<BrowsedFile> GetAllFiles(int stationNumber, OfflineFileTypes fileTypes, bool computeHashes, string launcherVersion)
        {
            var allFiles =
                Enum.GetValues(typeof (OfflineFileTypes)).Cast<OfflineFileTypes>().Distinct()
                    .Where(fileType => (fileTypes & fileType) != 0)
                        .SelectMany(
                            fileType =>
                            {
                                var directory = GetDirectoryForType(fileType, stationNumber);

                                // A missing or unconfigured directory yields no files rather than
                                // an error, so one absent folder does not hide the other types.
                                if (directory == null || !Directory.Exists(directory))
                                    return new BrowsedFile[0];

                                // Files ending in .md5 are never offered. LauncherPatch and
                                // LauncherExecutable share one directory, so this filter splits
                                // it: launcher patches go only to LauncherPatch, and only when
                                // ShouldInstall accepts them for launcherVersion, while
                                // LauncherExecutable takes every other file.
                                return Directory.GetFiles(directory, "*", SearchOption.AllDirectories)
                                    .Where(fileName => !fileName.EndsWith(".md5", StringComparison.OrdinalIgnoreCase))
                                    .Where(fileName => fileType == OfflineFileTypes.LauncherPatch
                                                            ? Launcher.LauncherPatches.IsLauncherPatch(fileName) &&
                                                              Launcher.LauncherPatches.ShouldInstall(fileName,
                                                                  launcherVersion)
                                                            : (fileType != OfflineFileTypes.LauncherExecutable || !Launcher.LauncherPatches.IsLauncherPatch(fileName)))
                                        .Select(file =>
                                        {
                                            var path = PathTools.RelativePathTo(directory, file);
                                            var info = new BrowsedFile();
                                            info.SetFromFile(new FileInfo(file), computeHashes);
                                            info.FileName = path;
                                            info.FileType = fileType;
                                            return info;
                                        });
                            }).ToList();

                // The pattern is matched against the relative name set above, not the full path,
                // so it need not know the configured roots.
                var rexFilter = _settings.CommunicationFileDownloadExcludePattern;

                if (rexFilter != null)
                {
                    allFiles.RemoveAll(fileName =>
                    {
                        bool exclude = rexFilter.IsMatch(fileName.FileName);

                        if (Log != null && exclude)
                        {
                            Log.Info("Skipping file '{0}' because it matches the defined exclude pattern. "
                                     + "The file will NOT be downloaded by the client!", fileName);
                        }

                        return exclude;
                    });
                }

                // Remove duplicates, keeping for each file only its 'newest' version
                allFiles.RemoveAll(duplicate => allFiles.Any(file =>
                    string.Compare(duplicate.FileName, file.FileName, StringComparison.OrdinalIgnoreCase) == 0 &&
                    CompareFiles(duplicate, file) < 0));

            // By now a name found under several types appears once. A file is removed whenever
            // another file with the same name, ignoring case, compares greater in CompareFiles.
            // For example, 'Setup.exe' under Patch and under Server are both top-level patches, so
            // the copy whose FileType has the larger enum value is kept. Entries that compare
            // equal both stay.
            return allFiles;
        }

        /// <summary>
        /// Patch and Server need a positive station number and a communication path, and map to
        /// '&lt;station&gt;\patches' and '&lt;station&gt;\out' under that path.
        /// </summary>
        private string GetDirectoryForType(OfflineFileTypes fileType, int stationNumber)
        {
            switch (fileType)
            {
                case OfflineFileTypes.Patch:

                    // station number not defined? user is not logged in.
                    if (stationNumber <= 0)
                        return null;

                    if (!string.IsNullOrEmpty(_settings.CommunicationPath))
                    {
                        return OfflineTools.GenerateRootedPath(_settings.CommunicationPath, Path.Combine(stationNumber.ToString(CultureInfo.InvariantCulture), "patches"), true);
                    }

                    return null;

                case OfflineFileTypes.Server:

                    // station number not defined? user is not logged in.
                    if (stationNumber <= 0)
                        return null;

                    if (!string.IsNullOrEmpty(_settings.CommunicationPath))
                    {
                        return OfflineTools.GenerateRootedPath(_settings.CommunicationPath, Path.Combine(stationNumber.ToString(CultureInfo.InvariantCulture), "out"), true);
                    }

                    return null;

                case OfflineFileTypes.Configuration:

                    // Configuration files come from the temp folder's Configurations subfolder,
                    // whatever the station number.
                    return OfflineTools.GenerateRootedPath(_tempFolder.BuildPath("Configurations"), null, false);

                // Both launcher types resolve to the same directory; GetAllFiles separates them by
                // file name.
                case OfflineFileTypes.LauncherExecutable:
                case OfflineFileTypes.LauncherPatch:

                    if (!string.IsNullOrEmpty(_settings.GlobalPatchDirectory))
                    {
                        // uses the settings value directly
                        return OfflineTools.GenerateRootedPath(_settings.GlobalPatchDirectory, null, false);
                    }

                    return null;

                default:

                    throw new ArgumentException(string.Format("Unsupported file type '{0}'", fileType));
            }
        }

        /// <summary>
        /// Reads the station's manifest lazily; callers materialize it with ToArray, so it is
        /// parsed once per call. It yields nothing when no communication path is set or the
        /// manifest is absent. A non-positive station number gives a null path, for which
        /// File.Exists returns false, so that case also yields nothing.
        /// </summary>
        private IEnumerable<AcknowledgedFile> GetAcknowledgedFiles(int stationNumber)
        {
            if (_settings.CommunicationPath == null)
                yield break;

            var filePath = GetAcknowledgeManifestPath(stationNumber);

            if (!File.Exists(filePath))
                yield break;

            var doc = new XmlDocument();
            doc.Load(filePath);

            var nodes = doc.SelectNodes("/FileSynchronization/AcknowledgedFiles/File");

            if (nodes == null)
                yield break;

            foreach (XmlElement node in nodes)
            {
                yield return new AcknowledgedFile().FromXml(node);
            }
        }

        #region Sorting

        /// <summary>
        /// Puts nulls and null names first, orders two launcher patches by version, and puts
        /// top-level patch installers before everything else. Remaining files are ordered by
        /// FileType enum value, then by name ignoring case.
        /// </summary>
        private static int CompareFiles(BrowsedFile first, BrowsedFile second)
        {
            if (first == null || second == null)
            {
                if (first == null)
                {
                    return second == null ? 0 : -1;
                }
                return 1;
            }

            if (first.FileName == null || second.FileName == null)
            {
                if (first.FileName == null)
                {
                    return second.FileName == null ? 0 : -1;
                }
                return 1;
            }

            // Applies only when both files are launcher patches; a launcher patch compared with
            // any other file falls through to the rules below.
            if (Launcher.LauncherPatches.IsLauncherPatch(first.FileName) &&
                Launcher.LauncherPatches.IsLauncherPatch(second.FileName))
                return Launcher.LauncherPatches.CompareVersions(first.FileName, second.FileName);

            var isFirstPatch = IsPatch(first);
            var isSecondPatch = IsPatch(second);

            if (isFirstPatch && !isSecondPatch)
                return -1;

            if (isSecondPatch && !isFirstPatch)
                return 1;

            if (first.FileType != second.FileType)
                return first.FileType.CompareTo(second.FileType);

            return string.Compare(first.FileName, second.FileName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A patch is a file whose name PathTools.Split returns as a single part and whose
        /// lowercased extension is .exe, .msi or .msp; for example 'Update.MSI' qualifies.
        /// </summary>
        private static bool IsPatch(BrowsedFile file)
        {
            if (file == null || file.FileName == null)
                return false;

            var extension = Path.GetExtension(file.FileName);

            if (PathTools.Split(file.FileName).Length > 1 ||
                string.IsNullOrWhiteSpace(extension))
                return false;

            return _patchExtensions.Contains(extension.ToLower(CultureInfo.CurrentCulture));
        }

        #endregion

        #endregion

        #region Acknowledgment file handling

        /// <summary>
        /// A zero or negative station number is treated as a user who is not logged in and yields
        /// null, as a missing communication path does.
        /// </summary>
        private string GetAcknowledgeManifestPath(int stationNumber)
        {
            if (_settings.CommunicationPath == null)
                return null;

            // station number not defined? user is not logged in.
            if (stationNumber <= 0)
                return null;

            return Path.Combine(OfflineTools.GenerateRootedPath(_settings.CommunicationPath, $"{stationNumber}", true), "downloadAcknowledge.xml");
        }

        /// <summary>
        /// The acknowledgments passed in already match the file by name and type. An equal
        /// LastWriteTime confirms the file without hashing. Otherwise the file's MD5 decides, and a
        /// match has its stored timestamp refreshed, so the next check takes the cheap path.
        /// </summary>
        private bool VerifyAcknowledge(int stationNumber, BrowsedFile file, ICollection<AcknowledgedFile> acknowledgements)
        {
            // Is the file already acknowledged?
            if (acknowledgements == null || acknowledgements.Count <= 0)
                return false;

            // A timestamp match is enough to match acknowledges.
            if (acknowledgements.Any(a => a.LastWriteTime == file.LastWriteTime))
                return true; // timestamp matches, no checksum check necessary

            var path = GetFullPath(file.FileName, file.FileType, stationNumber);
            var md5 = Checksums.GetMd5(path, true);

            var acknowledgedFile = acknowledgements.FirstOrDefault(a => a.Md5Checksum == md5);

            if (acknowledgedFile == null)
                return false;

            // update the stored last write time
            acknowledgedFile.LastWriteTime = file.LastWriteTime;
            // Without this write-back, every later check would hash the file again.
            UpdateTimestamp(acknowledgedFile, stationNumber);

            return true;
        }

        /// <summary>
        /// Reloads the manifest and rewrites the LastWriteTime of the entry matching by name, type
        /// and MD5. The name comparison here is case-sensitive, unlike the matching in GetFiles and
        /// GetAvailabilityInfo.
        /// </summary>
        private void UpdateTimestamp(AcknowledgedFile acknowledgedFile, int stationNumber)
        {
            var filePath = GetAcknowledgeManifestPath(stationNumber);

            // we do know the file exists
            if (filePath == null || !File.Exists(filePath))
                throw new BusinessLogicException(ErrorUid.Unspecified,
                string.Format(CultureInfo.InvariantCulture, "Could not find the acknowledgment file for station {0}.", stationNumber));

            // load the XML document
            var doc = new XmlDocument();
            doc.Load(filePath);

            var nodes = doc.SelectNodes("/FileSynchronization/AcknowledgedFiles/File");

            if (nodes == null)
                throw new BusinessLogicException(ErrorUid.Unspecified,
                    string.Format(CultureInfo.InvariantCulture, "Structure of the acknowledgment file for station {0} is corrupted.", stationNumber));

            var match = nodes.Cast<XmlElement>()
                .ToDictionary(n => n, n => new AcknowledgedFile().FromXml(n))
                .FirstOrDefault(f => f.Value.FileName == acknowledgedFile.FileName &&
                                     f.Value.FileType == acknowledgedFile.FileType &&
                                     f.Value.Md5Checksum == acknowledgedFile.Md5Checksum);

            // FirstOrDefault gives a default pair with a null Key when nothing matches, and the
            // manifest is then left unsaved.
            if (match.Key != null)
            {
                match.Key.SetAttribute("LastWriteTime", XmlConvert.ToString(acknowledgedFile.LastWriteTime, XmlDateTimeSerializationMode.Utc));
                doc.Save(filePath);
            }
        }

        #endregion
    }
}
