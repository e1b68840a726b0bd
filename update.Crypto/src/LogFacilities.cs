/*
 * Facility passed with every log entry these files write.
 */
using update.Lib.Logging;


namespace update.Crypto
{
    internal static class LogFacilities
    {
        public static readonly LogFacility Default = new LogFacility("update.crypto");
    }
}
