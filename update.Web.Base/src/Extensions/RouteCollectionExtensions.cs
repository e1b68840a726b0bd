/*
 * Adds a named route, or swaps it in at the existing route's position so the order routes are
 * matched in stays the same.
 */
namespace update.Web.Base.Extensions
{
    using System.Collections.Generic;
    using System.Reflection;
    using System.Web.Routing;

    public static class RouteCollectionExtensions
    {
        public static void AddOrReplace(this RouteCollection routes, string name, RouteBase route)
        {
            var existingRoute = routes[name];
            if (existingRoute != null)
            {
                var idx = routes.IndexOf(existingRoute);
                routes[idx] = route;
                // The private "_namedMap" dictionary, read through reflection, is also set to the
                // new route, so that looking the route up by name returns the replacement.
                GetNamedMap(routes)[name] = route;
            }
            else
            {
                routes.Add(name, route);
            }
        }

        private static IDictionary<string, RouteBase> GetNamedMap(RouteCollection routes)
        {
            var field = typeof(RouteCollection).GetField("_namedMap", BindingFlags.Instance | BindingFlags.NonPublic);
            return (IDictionary<string, RouteBase>)field.GetValue(routes);
        }
    }
}
