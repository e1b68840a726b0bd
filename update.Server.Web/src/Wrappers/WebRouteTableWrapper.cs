/*
 * Forwards route registration to the global RouteTable.Routes, so every change applies to the
 * whole application.
 */
using System.Diagnostics.CodeAnalysis;
using System.Web.Routing;
using update.Server.Web.Interfaces;
using update.Web.Base.Extensions;

namespace update.Server.Web.Wrappers
{
   [ExcludeFromCodeCoverage]
   class WebRouteTableWrapper : IRouteTable
   {
      public void MapPageRoute(string routeName, string routeUrl, string physicalFile)
      {
         RouteTable.Routes.MapPageRoute(routeName, routeUrl, physicalFile);
      } // MapPageRoute

      public void Add(string name, RouteBase route)
      {
         RouteTable.Routes.Add(name, route);
      } // Add

      public void AddOrReplace(string name, RouteBase route)
      {
         // AddOrReplace is an extension from update.Web.Base.Extensions; it lets a name that is
         // already registered be registered again.
         RouteTable.Routes.AddOrReplace(name, route);
      } // AddOrReplace
   } // class WebRouteTableWrapper
} // namespace update.Server.Web.Wrappers
