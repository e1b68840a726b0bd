/*
 * Master page that exposes the application path and a JSON route description built from the
 * current route data and query string.
 */
using System.Web;
using System.Web.Routing;
using System.Web.UI;
using update.Lib.Extensions;
using update.Web.Base.Extensions;
using update.Web.Base.Channels;

namespace update.Configuration.Designer.Pages {
    public class Designer : Page {
        /// <summary>
        /// Built on first read and cached in _route for the rest of the page's life.
        /// </summary>
        protected string Route {
            get {
                return _route ?? (_route = this.BuildRoute());
            }
        }

        protected string ApplicationPath {
            get {
                return Request.ApplicationPath.EndWith("/");
            }
        }

        private string _route;

        private string BuildRoute() {
            var route = ChannelTools.WriteJson(writer => {
                var routeData = RouteData;
                if (routeData != null) {
                    routeData.Feed(writer);
                }

                var query = Request.Url.Query;
                if (!string.IsNullOrEmpty(query)) {
                    writer.Write("query", query);
                }
            });

            // Empty output becomes the literal null, so the value remains valid script.
            return !string.IsNullOrEmpty(route) ? route : "null";
        }
    }
}
