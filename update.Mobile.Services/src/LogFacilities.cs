/*
 * Defines one shared, read-only LogFacility per area of the service, each created once when the
 * class initializes.
 */
using update.Lib.Logging;

namespace update.Mobile.Services
{
    //NOTE: These are the facilities used in Mobile Services
    static class LogFacilities
    {
        public static readonly LogFacility Default = new LogFacility("update.Mobile.Services");
        /// <summary>
        /// Other facilities append a suffix to the Default name, giving dotted names under one
        /// root.
        /// </summary>
        public static readonly LogFacility Sync = new LogFacility("update.Mobile.Services.Sync");
        public static readonly LogFacility Performance = new LogFacility("update.Mobile.Services.Performance");
        public static readonly LogFacility Query = new LogFacility("update.Mobile.Services.Query");
        public static readonly LogFacility WebConfig = new LogFacility("update.Mobile.Services.WebConfig");
    }
}
