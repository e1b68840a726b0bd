/*
 * Flag set of offline file kinds; the nonzero values are distinct powers of two, so they combine
 * bitwise.
 */
namespace update.Web.Contracts.Offline
{
    using System;

    [Flags]
    public enum OfflineFileTypes
    {
        None = 0,

        CommunicationFiles = 1,

        GlobalPatches = 2,

        StationSpecificPatches = 4,

        ConfigurationFiles = 8,

        LauncherPatches = 134217728
    }
}
