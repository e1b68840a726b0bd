/*
 * Static log facilities for the web library: one each for HTTP, WebSockets, WAMP and named pipes,
 * shared as read-only instances.
 */
using update.Lib.Logging;

namespace update.Lib.Web
{
  internal static class LogFacilities
  {
    public static readonly LogFacility Http = new LogFacility( "update.Lib.Web.Http" );
    public static readonly LogFacility WebSockets = new LogFacility( "update.Lib.Web.WebSockets" );
    public static readonly LogFacility Wamp = new LogFacility( "update.Lib.Web.Wamp" );
    public static readonly LogFacility NamedPipes = new LogFacility( "update.Lib.Web.Pipes" );
  }
}
