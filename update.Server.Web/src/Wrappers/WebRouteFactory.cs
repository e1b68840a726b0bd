/*
 * Builds the route objects and route handlers that PlugIn registers. It creates plain routes,
 * routes limited to one MIME type, and RouteHttpHandler instances for a handler type. This keeps
 * the route setup free of direct constructor calls.
 */
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Web.Routing;
using update.Lib.Web;
using update.Server.Web.Interfaces;
using update.Web.Base.Routing;

namespace update.Server.Web.Wrappers
{
   [ExcludeFromCodeCoverage]
   class WebRouteFactory : IRouteFactory
   {
      public RouteBase CreateRoute(string url, IRouteHandler routeHandler)
      {
         return new Route(url, routeHandler);
      } // CreateRoute

      public RouteBase CreateMimeRoute(string mimeType, string url, IRouteHandler routeHandler)
      {
         return new MimeRoute(mimeType, url, routeHandler);
      } // CreateMimeRoute

      /// <summary>
      /// Leaves CheckAccessToPath at its default; PlugIn uses this overload for the api route.
      /// </summary>
      public IRouteHandler CreateRouteHttpHandler<T>(string virtualPath) where T : class, IHttpHandler, new()
      {
         return new RouteHttpHandler<T>(virtualPath);
      } // CreateRouteHttpHandler

      public IRouteHandler CreateRouteHttpHandler<T>(string virtualPath, bool checkAccessToPath) where T : class, IHttpHandler, new()
      {
         var rh = new RouteHttpHandler<T>(virtualPath);
         // Sets the access check explicitly; PlugIn passes false for the styles and images routes.
         rh.CheckAccessToPath = checkAccessToPath;
         return rh;
      } // CreateRouteHttpHandler
   } // class WebRouteFactory
} // namespace update.Server.Web.Wrappers
