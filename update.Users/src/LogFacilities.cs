/*
 * Holds the shared log facility that tags this assembly's entries.
 */
using update.Lib.Logging;

namespace update.Users
{
    internal static class LogFacilities
    {
        public static readonly LogFacility Default = new LogFacility("update.users");
    }
}
