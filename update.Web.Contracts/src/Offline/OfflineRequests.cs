/*
 * Data-only contracts for the offline exchange: descriptions of browsed and acknowledged files, a
 * version result with file counts, byte totals and minimum versions, and a credential request with
 * its authentication result. None of the types has behaviour or validation. Each is a public
 * get/set property bag, so reference-typed properties stay null and value types keep their
 * defaults until a caller sets them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts;

namespace update.Web.Contracts.Offline {
    [SuppressMessage(
        "StyleCop.CSharp.MaintainabilityRules",
        "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class BrowsedFile {
        public string FileName { 
            get;
            set;
        }

        public string Md5Checksum { 
            get;
            set;
        }

        /// <summary>
        /// Only a flag: nothing here sets it from Md5Checksum or checks it against that value.
        /// </summary>
        public bool Md5ChecksumFromFile { 
            get;
            set;
        }

        public DateTime LastWriteTime { 
            get;
            set;
        }

        public OfflineFileTypes FileType { 
            get;
            set;
        }

        /// <summary>
        /// A long holds sizes past the int limit of about 2 GB.
        /// </summary>
        public long FileLength { 
            get;
            set;
        }
    }

    [SuppressMessage(
        "StyleCop.CSharp.MaintainabilityRules",
        "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class AcknowledgedFile { 
        public string FileName { 
            get;
            set;
        }

        public OfflineFileTypes FileType { 
            get;
            set;
        }

        public string Md5Checksum { 
            get;
            set;
        }

        public DateTime LastWriteTime { 
            get;
            set;
        }
    }

    [SuppressMessage(
        "StyleCop.CSharp.MaintainabilityRules",
        "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class GetVersionResult {
        /// <summary>
        /// First offline version.
        /// </summary>
        public const string DefaultVersion = "0.0.0.0";

        public Version Version { 
            get;
            set;
        }

        public int FileCount { 
            get;
            set;
        }

        public long TotalBytes { 
            get;
            set;
        }

        public bool HasLauncherPatches { 
            get;
            set;
        }

        public bool IsEnterprise { 
            get;
            set;
        }

        public VerticalType Vertical { 
            get;
            set;
        }

        public Version MinimumLauncherVersion { 
            get;
            set;
        }

        public Version MinimumOfflineWebVersion { 
            get;
            set;
        }

        /// <summary>
        /// Unlike the Version-typed properties, this is a plain string and is neither parsed nor
        /// checked here.
        /// </summary>
        public string UpdateToVersion { 
            get;
            set;
        }
    }

    [SuppressMessage(
        "StyleCop.CSharp.MaintainabilityRules",
        "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class TryAuthenticateRequest {
        public string UserName { 
            get;
            set;
        }

        public string Password { 
            get;
            set;
        }
    }

    [SuppressMessage(
        "StyleCop.CSharp.MaintainabilityRules",
        "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class TryAuthenticateResult { 
        public bool IsAuthenticated { 
            get;
            set;
        }

        /// <summary>
        /// Nullable, so an absent station number stays distinct from station 0.
        /// </summary>
        public int? ClientStationNumber { 
            get;
            set;
        }

        public bool IsSingleSignIn { 
            get;
            set;
        }

        /// <summary>
        /// Nothing ties the error fields to IsAuthenticated; any combination can be set.
        /// </summary>
        public string ErrorUid { 
            get;
            set;
        }

        public string ErrorMessage { 
            get;
            set;
        }
    }
}
