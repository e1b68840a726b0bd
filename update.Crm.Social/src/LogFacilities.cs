/*
 * Holds the single default log facility, named after this assembly's namespace.
 */
using System.Diagnostics.CodeAnalysis;
using update.Lib.Logging;

namespace update.Crm.Social
{
    public static class LogFacilities
    {
        public static readonly LogFacility Default = new LogFacility("update.Crm.Social");
    }
}
