/*
 * Declares plain property-bag classes for system information, available updates, configurations
 * and support email options. Apart from one default set in a constructor, they hold no logic and
 * fill nothing in themselves.
 */
using System.Collections.Generic;
using update.Crm.Core.Contracts;

namespace update.Web.Services
{
    public class SystemInfoPlugIn
    {
        public string Name { get; set; }
        public string Version { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// IsMandatory is false unless a caller sets it.
    /// </summary>
    public class UpdateInfo
    {
        public string Name { get; set; }
        public string Version { get; set; }
        public bool IsMandatory { get; set; }
        public string DownloadUrl { get; set; }
    }

    public class SystemInfoConfiguration
    {
        /// <summary>
        /// OfflineConfigId starts at -1 instead of the int default 0, while ConfigId is left at 0.
        /// </summary>
        public SystemInfoConfiguration()
        {
            OfflineConfigId = -1;
        }
        public string Name { get; set; }
        public int ConfigId { get; set; }
        public string OfflineName { get; set; }
        public int OfflineConfigId { get; set; }
    }

    public class SystemInfoEmailOptions
    {
        public string EmailAddress { get; set; }
        public string UserName { get; set; }
        public string AdditionalInfo { get; set; }
        public string UserAgent { get; set; }
        public string PhoneVersion { get; set; }
    }

    /// <summary>
    /// Every collection and nested object here starts null. Whoever builds a SystemInfo must set
    /// them, and readers must allow for null.
    /// </summary>
    public class SystemInfo
    {
        public IList<SystemInfoConfiguration> Configurations { get; set; }
        public IRight[] Rights { get; set; }
        public SystemInfoPaths Paths { get; set; }
        public SystemInfoVersion Version { get; set; }
        public SystemInfoLanguage Language { get; set; }
        public bool IsSuperUser { get; set; }
        public bool IsOfflineClient { get; set; }
        public int NumberOfSessions { get; set; }
        public string Caption { get; set; }
        public string DateFormat { get; set; }
        public string DecimalSeparator { get; set; }
        public string RepName { get; set; }
        public int StationNumber { get; set; }
        public string Tenant { get; set; }
        public string Text { get; set; }
        public string TimeSeparator { get; set; }
        public string UserAgent { get; set; }
        public string UserErrorMsg { get; set; }
        public string UserGroup { get; set; }
        public string UserName { get; set; }
        public string EmailAddress { get; set; }
        public IList<Role> Roles { get; set; }
        public string PhoneProfile { get; set; }
        public IList<SystemInfoPlugIn> PlugIns { get; set; }
        /// <summary>
        /// The remaining limit is kept as text, so any numeric use requires the reader to parse it.
        /// </summary>
        public string BatchGeocodingRemainingLimit { get; set; }
    }
}
