/*
 * Shared named log facilities, one per library area, so log output can be grouped by area. For
 * example, HierarchicalCache logs item removals under Cache.
 */
namespace update.Lib
{
    using update.Lib.Logging;

    internal static class LogFacilities
    {
        public static readonly LogFacility Default = new LogFacility("update.Lib");

        public static readonly LogFacility Jobs = new LogFacility("update.Lib.Jobs");

        public static readonly LogFacility Services = new LogFacility("update.Lib.Services");

        public static readonly LogFacility Sessions = new LogFacility("update.Lib.Sessions");

        public static readonly LogFacility Web = new LogFacility("update.Lib.Web");

        /// <summary>
        /// The name includes the parent area's prefix, as Rest and Reporting do under Web.
        /// </summary>
        public static readonly LogFacility Cache = new LogFacility("update.Lib.Cache");

        public static readonly LogFacility Cryptography = new LogFacility("update.Lib.Cryptography");

        public static readonly LogFacility Events = new LogFacility("update.Lib.Events");
        
        public static readonly LogFacility Rest = new LogFacility("update.Lib.Web.Rest");

        public static readonly LogFacility Reporting = new LogFacility("update.Lib.Web.Reporting");
    }
}
