/*
 * Serves offline files and runs the communication tool for client stations, using server settings
 * loaded once in the constructor. Each file operation builds a fresh OfflineFileManager from those
 * settings, the caller's temp folder and the shared log. No file state is kept between calls.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.IO;
using update.Lib.Logging;
using update.Web.Contracts.Offline;

namespace update.Web.Offline
{
  [Export(typeof(IOfflineServerManager), Scope = "update/Application")]
    internal class OfflineServerManager : IOfflineServerManager
    {
        public OfflineServerManager()
        {
            Settings = OfflineServerSettings.Create();
            Log = update.Lib.Logging.Log.CreateFacilityLog(LogFacilities.Offline, null);
        }

        public IFacilityLogWithIsLogged Log { get; set; }

        #region IOfflineFileManager

        public void CommunicationExecute(int clientStationNumber, string userName, string password, CommunicationDirection direction)
        {
            // With RunCommunication switched off, the call returns quietly and no command runs.
            if (!Settings.RunCommunication)
                return;

            // The station's folder under the communication path serves as the local folder for
            // both directions; only the arguments differ between import and export.
            var command = new Crm.Data.ExecuteCommunicationCommand(LogFacilities.Default)
            {
                UserName = userName,
                Password = password,
                ExecutablePath = Settings.CommunicationExecutablePath,
                StationNumber = clientStationNumber,
                Arguments = direction == CommunicationDirection.Import ? Settings.CommunicationImportArguments : Settings.CommunicationExportArguments,
                Compress = true,
                LocalFolder = OfflineTools.GenerateRootedPath(Settings.CommunicationPath, clientStationNumber.ToString(CultureInfo.InvariantCulture), false)
            };

            command.Execute();
        }

        public string MapInputCommunicationPath(string fileName, int stationNumber)
        {
            // Drops any directory part of the name, so 'x\..\a.zip' becomes 'a.zip' and the result
            // always lands in the station's 'in' folder.
            fileName = Path.GetFileName(fileName);
            Assumes.NotNull(fileName);

            return Path.Combine(OfflineTools.GenerateRootedPath(Settings.CommunicationPath, Path.Combine(stationNumber.ToString(CultureInfo.InvariantCulture), "in"), true), fileName);
        }

        #endregion

        #region Delegation of file handling to helper class

        public IOfflineServerSettings Settings { get; private set; }

        /// <summary>
        /// A new manager per call means the acknowledgment manifest is read from disk again each
        /// time.
        /// </summary>
        public IEnumerable<BrowsedFile> GetFiles(int clientStationNumber, OfflineFileTypes fileTypes, ITempFolder tempFolder, string launcherVersion)
        {
            return new OfflineFileManager(Settings, tempFolder) {Log = Log}.GetFiles(clientStationNumber, fileTypes, launcherVersion);
        }

        public IUpdateAvailabilityInfo GetAvailabilityInfo(int clientStationNumber, OfflineFileTypes fileTypes, ITempFolder tempFolder, string launcherVersion)
        {
            return new OfflineFileManager(Settings, tempFolder) {Log = Log}.GetAvailabilityInfo(clientStationNumber, fileTypes, launcherVersion);
        }

        [CanBeNull]
        public string GetFullPath(string fileName, OfflineFileTypes fileType, int stationNumber, ITempFolder tempFolder)
        {
            return new OfflineFileManager(Settings, tempFolder) {Log = Log}.GetFullPath(fileName, fileType, stationNumber);
        }

        public void AcknowledgeFile(AcknowledgedFile file, int stationNumber, ITempFolder tempFolder)
        {
            new OfflineFileManager(Settings, tempFolder) { Log = Log }.AcknowledgeFile(file, stationNumber);
        }

        #endregion
    }
}
