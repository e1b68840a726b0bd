/*
 * Shared log facilities for this module, one general and one for channel messages, created once as
 * static instances.
 */
using update.Lib.Logging;

namespace update.Configuration.Web
{
    public static class LogFacilities
    {
        public static readonly LogFacility Default = new LogFacility("Configuration.Web");
        public static readonly LogFacility Channels = new LogFacility("Configuration.Web.Channels");
    }
}
