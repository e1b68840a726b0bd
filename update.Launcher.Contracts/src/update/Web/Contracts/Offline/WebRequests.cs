using System;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts;

namespace update.Web.Contracts.Offline
{
    /// <summary>
    /// A file the server lists while browsing, with the data needed to decide whether the local
    /// copy differs.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class BrowsedFile
    {
        public string FileName { get; set; }

        public string Md5Checksum { get; set; }

        /// <summary>
        /// Tells whether Md5Checksum was taken from the file itself.
        /// </summary>
        public bool Md5ChecksumFromFile { get; set; }

        public DateTime LastWriteTime { get; set; }

        public OfflineFileTypes FileType { get; set; }

        public long FileLength { get; set; }
    }

    /// <summary>
    /// A file the client confirms it has received, identified by name, type, checksum and write
    /// time.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class AcknowledgedFile
    {
        public string FileName { get; set; }

        public OfflineFileTypes FileType { get; set; }

        public string Md5Checksum { get; set; }

        public DateTime LastWriteTime { get; set; }
    }

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class GetVersionResult
    {
        /// <summary>
        /// Textual version meant as a fallback when no version is known.
        /// </summary>
        public const string DefaultVersion = "0.0.0.0";

        /// <summary>
        /// Initializes a new instance of the <see cref="GetVersionResult"/> class.
        /// </summary>
        public GetVersionResult()
        {
        }

        /// <summary>
        /// A class, so it is null unless it is set.
        /// </summary>
        public Version Version { get; set; }

        public int FileCount { get; set; }

        public long TotalBytes { get; set; }

        public bool HasLauncherPatches { get; set; }

        public bool IsEnterprise { get; set; }

        public VerticalType Vertical { get; set; }

        public Version MinimumLauncherVersion { get; set; }

        public Version MinimumOfflineWebVersion { get; set; }

        /// <summary>
        /// Kept as a string, unlike Version.
        /// </summary>
        public string UpdateToVersion { get; set; }
    }

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class TryAuthenticateRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TryAuthenticateRequest"/> class.
        /// </summary>
        public TryAuthenticateRequest()
        {
        }

        public string UserName { get; set; }

        public string Password { get; set; }
    }

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class TryAuthenticateResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TryAuthenticateResult"/> class.
        /// </summary>
        public TryAuthenticateResult()
        {
        }

        /// <summary>
        /// When false, ErrorUid and ErrorMessage carry the reason.
        /// </summary>
        public bool IsAuthenticated { get; set; }

        /// <summary>
        /// Null when no station number is returned.
        /// </summary>
        public int? ClientStationNumber { get; set; }

        public bool IsSingleSignIn { get; set; }

        public string ErrorUid { get; set; }

        public string ErrorMessage { get; set; }
    }

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class GetVersionRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetVersionRequest"/> class.
        /// </summary>
        public GetVersionRequest()
        {
        }

        public int ClientStationNumber { get; set; }

        /// <summary>
        /// Typed as OfflineFileTypes, which holds the file types asked for.
        /// </summary>
        public OfflineFileTypes FileTypes { get; set; }

        public string LauncherVersion { get; set; }
    }

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class BrowseFilesRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseFilesRequest"/> class.
        /// </summary>
        public BrowseFilesRequest()
        {
        }

        public int ClientStationNumber { get; set; }

        public OfflineFileTypes FileTypes { get; set; }

        public string LauncherVersion { get; set; }
    }

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class DownloadFileRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadFileRequest"/> class.
        /// </summary>
        public DownloadFileRequest()
        {
        }

        /// <summary>
        /// Gets or sets the client station number.
        /// </summary>
        /// <value>
        /// An <see cref="int"/> that is representing
        /// the client station number.
        /// </value>
        public int ClientStationNumber { get; set; }

        public OfflineFileTypes FileType { get; set; }

        /// <summary>
        /// Gets or sets the Name of the File.
        /// </summary>
        /// <value>
        /// A <see cref="string"/> that is representing
        /// the Name of the File.
        /// </value>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the Checksum.
        /// </summary>
        /// <value>
        /// A <see cref="string"/> that is representing
        /// the Checksum.
        /// </value>
        public string Checksum { get; set; }

        /// <summary>
        /// Gets or sets the Position.
        /// </summary>
        /// <value>
        /// A <see cref="long"/> that is representing
        /// the Position.
        /// </value>
        public long Position { get; set; }
    }

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class DownloadFileAcknowledgeRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadFileAcknowledgeRequest"/> class.
        /// </summary>
        public DownloadFileAcknowledgeRequest()
        {
        }

        /// <summary>
        /// Gets or sets the client station number.
        /// </summary>
        /// <value>
        /// An <see cref="int"/> that is representing
        /// the client station number.
        /// </value>
        public int ClientStationNumber { get; set; }

        /// <summary>
        /// Gets or sets Type of the file.
        /// </summary>
        /// <value>
        /// The file type.
        /// </value>
        public OfflineFileTypes FileType { get; set; }

        /// <summary>
        /// Gets or sets the Name of the File.
        /// </summary>
        /// <value>
        /// A <see cref="string"/> that is representing
        /// the Name of the File.
        /// </value>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the MD5.
        /// </summary>
        /// <value>
        /// A <see cref="string"/> that is representing
        /// the MD5.
        /// </value>
        public string MD5 { get; set; }

        public DateTime LastWriteTime { get; set; }
    }

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class ConfigurationInitializeExportRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationInitializeExportRequest"/> class.
        /// </summary>
        public ConfigurationInitializeExportRequest()
        {
        }

        public int ClientStationNumber { get; set; }
    }

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class CommunicationExecuteRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationExecuteRequest"/> class.
        /// </summary>
        public CommunicationExecuteRequest()
        {
            // Both directions are the default, so a request that never sets a direction does
            // import and export.
            CommunicationDirection = CommunicationDirection.ImportExport;
        }

        public CommunicationDirection CommunicationDirection { get; set; }

        public int ClientStationNumber { get; set; }
    }

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class UploadFileRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UploadFileRequest"/> class.
        /// </summary>
        public UploadFileRequest()
        {
        }

        public int ClientStationNumber { get; set; }

        public string FileName { get; set; }

        public string MD5 { get; set; }
    }

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class CommunicationUploadFileRequest : UploadFileRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationUploadFileRequest"/> class.
        /// </summary>
        public CommunicationUploadFileRequest()
        {
        }
    }

    /// <summary>
    /// Gets the current state of the communication center.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class GetReinitializeStationStateRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetReinitializeStationStateRequest"/> class.
        /// </summary>
        public GetReinitializeStationStateRequest()
        {
        }

        /// <summary>
        /// Gets or sets the client station number.
        /// </summary>
        /// <value>
        /// An <see cref="int"/> that is representing
        /// the client station number.
        /// </value>
        public int ClientStationNumber { get; set; }
    }
}
