/*
 * Defines the named log facilities used by the configuration component, one static LogFacility per
 * area. The names are dotted and sit under "Configuration". Code such as the cache passes these
 * fields to Log.Current to check levels and write messages.
 */
using update.Lib.Logging;

namespace update.Configuration
{
    
    
    internal static class LogFacilities
    {
        public static readonly LogFacility Cache = new LogFacility("Configuration.Cache");
        public static readonly LogFacility Database = new LogFacility("Configuration.Database");
        /// <summary>
        /// Default uses the bare root name, with no sub-area suffix.
        /// </summary>
        public static readonly LogFacility Default = new LogFacility("Configuration");
        public static readonly LogFacility Import = new LogFacility("Configuration.Import");
        public static readonly LogFacility Export = new LogFacility("Configuration.Export");
        /// <summary>
        /// The field is named Readers, but its facility string is the singular
        /// "Configuration.Reader".
        /// </summary>
        public static readonly LogFacility Readers = new LogFacility("Configuration.Reader");
        public static readonly LogFacility Units = new LogFacility("Configuration.Units");
        public static readonly LogFacility Catalogs = new LogFacility("Configuration.Catalogs");
        public static readonly LogFacility DataModel = new LogFacility("Configuration.DataModel");
        public static readonly LogFacility Processes = new LogFacility("Configuration.Processes");
        public static readonly LogFacility Maintenance = new LogFacility("Configuration.Maintenance");
        public static readonly LogFacility Migration = new LogFacility("Configuration.Migration");
    }
}
