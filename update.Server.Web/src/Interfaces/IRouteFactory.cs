/*
 * Builds ASP.NET routes, either plain or per MIME type, and route handlers that serve a handler of
 * type T at a virtual path, optionally checking access to that path.
 */
using System.Web;
using System.Web.Routing;

namespace update.Server.Web.Interfaces
{
    interface IRouteFactory
    {
        RouteBase CreateRoute(string url, IRouteHandler routeHandler);
        RouteBase CreateMimeRoute(string mimeType, string url, IRouteHandler routeHandler);
        IRouteHandler CreateRouteHttpHandler<T>(string virtualPath) where T : class, IHttpHandler, new();
        IRouteHandler CreateRouteHttpHandler<T>(string virtualPath, bool checkAccessToPath) where T : class, IHttpHandler, new();
    }
}
