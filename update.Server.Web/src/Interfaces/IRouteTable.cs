/*
 * Registers named routes, page routes mapped to physical files, and routes that may replace
 * existing ones.
 */
using System.Web.Routing;

namespace update.Server.Web.Interfaces
{
    interface IRouteTable
    {
        void MapPageRoute(string routeName, string routeUrl, string physicalFile);
        void Add(string name, RouteBase route);
        void AddOrReplace(string name, RouteBase route);
    }
}
