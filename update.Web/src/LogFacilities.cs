/*
 * Declares one static read-only LogFacility per area of the web layer, such as sessions, uploads
 * and IP filtering. Each one is built once, with its name, when the class is first used, so all
 * code that logs about an area shares the same instance.
 */
#region Using Directives

using update.Lib.Logging;

#endregion

namespace update.Web
{
    /// <summary>
    /// The class has no access modifier, so it is internal and can only be reached from inside its
    /// own assembly.
    /// </summary>
    static class LogFacilities
    {
        public static readonly LogFacility Default = new LogFacility("update.Web");
        public static readonly LogFacility Offline = new LogFacility("update.Web.Offline");
        public static readonly LogFacility Sessions = new LogFacility("update.Web.Sessions");
        public static readonly LogFacility Css = new LogFacility("update.Web.Css");
        public static readonly LogFacility Reports = new LogFacility("update.Web.Reports");
        public static readonly LogFacility Channels = new LogFacility("update.Web.Channels");
        public static readonly LogFacility Tests = new LogFacility("update.Web.Tests");
        public static readonly LogFacility Requests = new LogFacility("update.Web.Requests");
        public static readonly LogFacility Upload = new LogFacility("update.web.Upload");
        public static readonly LogFacility Download = new LogFacility("update.web.Download");
        public static readonly LogFacility Migration = new LogFacility("Migration");

        public static readonly LogFacility IpFilter = new LogFacility("update.Web.IpFilter");

        public static readonly LogFacility ServiceClient = new LogFacility("update.Web.ServiceClient");
    }
}
