/*
 * Names offline actions, covering configuration export, file browsing, download and upload,
 * authentication, version and status queries; Nop is the zero value.
 */
namespace update.Web.Offline
{
    internal enum OfflineAction
    {
        Nop,
        ConfigurationExport,
        BrowseFiles,
        DownloadFile,
        DownloadFileAcknowledge,
        CommunicationUploadFile,
        CommunicationExecute,
        UploadFile,
        TryAuthenticate,
        GetVersion,
        GetReinitializeStationState,
        IsSynchronizationJobRunning,
        ConfigurationInitializeExport
    }
}
