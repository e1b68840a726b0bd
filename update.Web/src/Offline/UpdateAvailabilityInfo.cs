/*
 * Plain data holder for an available update: its file count, total bytes, launcher-patch flag and
 * version.
 */
using System;

namespace update.Web.Offline
{
    public class UpdateAvailabilityInfo : update.Web.Contracts.Offline.IUpdateAvailabilityInfo
    {
        public int FileCount { get;set; }
        public long TotalBytes { get; set; }
        public bool HasLauncherPatches { get; set; }
        public string Version { get; set; }
    }
}
