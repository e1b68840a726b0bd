/*
 * Holds the shared log facility for the mobile web code, named after its namespace.
 */
using update.Lib.Logging;

namespace update.Mobile.Web
{
    internal static class LogFacilities
    {
        public static readonly LogFacility Default = new LogFacility("update.Mobile.Web");
    }
}
