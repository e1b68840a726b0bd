/*
 * Flags and parameters of one client synchronization request, which Sync.ToWriter reads to decide
 * which sections to write and how.
 */
using System;

namespace update.Mobile.Services.Synchronization
{
    public class SyncRequest
    {
        /// <summary>
        /// New requests default ClientVersion to 1.3.0, so a request that never sets it is treated
        /// as coming from that client version.
        /// </summary>
        private readonly Version _firstVersion = new Version(1, 3, 0);

        public SyncRequest()
        {
            ClientVersion = _firstVersion;
        }

        public bool InvalidateCache { get; set; }

        /// <summary>
        /// When true, it takes precedence over InvalidateCache in Sync.ToWriter.
        /// </summary>
        public bool InvalidateFullCache { get; set; }

        public bool SyncDataModel { get; set; }

        public bool SyncDataSetDefinition { get; set; }

        public bool SyncCatalogs { get; set; }

        public string SyncCatalogsSince { get; set; }

        public bool SyncConfiguration { get; set; }

        public bool SyncRecordData { get; set; }

        public SyncDataSetRequest[] DataSets { get; set; }

        public string RecordIdentification { get; set; }

        public string Since { get; set; }

        public Version ClientVersion { get; set; }

        public bool ContinueSync { get; set; }

        public bool LicenseInfo { get; set; }

        public string Username { get; set; }
    }
}
