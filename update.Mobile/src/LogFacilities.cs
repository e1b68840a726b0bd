/*
 * Holds the single log facility that this assembly's code shares.
 */
using update.Lib.Contracts;
using update.Lib.Logging;

namespace update.Mobile
{
    internal static class LogFacilities
    {
        public static readonly LogFacility Default = new LogFacility("update.Mobile");
    }
}
