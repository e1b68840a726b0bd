/*
 * Plugs the designer into the web host. Init registers the assembly's channels and the URL routes;
 * Load resolves the designer application and teaches JSON deserialization to build entity
 * collections; Dispose removes that factory again. Init must run before Load, which uses the
 * service container stored by Init.
 */
#region Usings

using System.IO;
using System.Web.Routing;
using System.Xml.XPath;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Web;
using update.Lib.Web.Json.Serialization;
using update.Web.Base.Extensions;

#endregion

namespace update.Configuration.Designer {
    public sealed class PlugIn : IPlugIn {
        #region Members

        /// <summary>
        /// Static because RouteTable.Routes is process-wide: a second PlugIn instance must not add
        /// the same named routes again, which would throw.
        /// </summary>
        private static bool _routesAlreadyAdded;
        private IServiceContainer _services;
        #endregion

        #region Implementation

        public void Dispose() {
            JsonSerialization.InstanceCreatorFactories.Remove(typeof(Entities.IEntityCollection<>));
        }

        public void Init(IServiceContainer services, XPathNavigator settingsNavigator) {
            _services = services;
            services.Get<IServiceFactory>().RegisterChannels(GetType().Assembly);
            RegisterRoutes(RouteTable.Routes);
        }

        public void Load() {
            _services.Get<IDesignerApplication>();
	        // For a requested IEntityCollection<T>, the factory returns a creator that builds an
	        // EntityCollection for T.
	        JsonSerialization.InstanceCreatorFactories[typeof (Entities.IEntityCollection<>)] = (type => {
		        var elementType = type.GetGenericArguments()[0];
		        return () => Entities.EntityCollection.Create(elementType);
	        });
        }

        private static void RegisterRoutes(RouteCollection routes) {
            if ( _routesAlreadyAdded )
                return;
            _routesAlreadyAdded = true;

            routes.Add(new Route("api/{channel}/{*url}",
                new RouteHttpHandler<update.Web.Base.Channels.ChannelHttpHandler>("~/api/{channel}/{*url}")));

            routes.Add("styles", new Route("styles/current/{*url}", new RouteHttpHandler<update.Web.Base.Css.CssHttpHandler>("~/styles") { CheckAccessToPath = false }));
            routes.Add("images", new Route("images/current/{*url}", new RouteHttpHandler<update.Web.Base.ImageHttpHandler>("~/images") { CheckAccessToPath = false }));
            routes.Add("scripts", new Route("scripts/.compiler", new RouteHttpHandler<update.Web.Base.ScriptsHttpHandler>("~/scripts/.compiler") { CheckAccessToPath = false }));

            // Routes match in the order added, so designer/start hits this entry before the
            // general designer/{page} one.
            routes.MapPageRoute("start", "designer/start", "~/designer/designer.aspx");
            routes.MapPageRoute("unsupported", "unsupported", "~/designer/unsupported.aspx");

            // The ignore rule precedes the sdk page so that sdk/x.js is not sent to sdk.aspx. The
            // page constraint excludes segments containing a dot: designer/setup maps with
            // page=setup, while designer/app.css does not match.
            routes.Ignore("sdk/{sample}.{ext}");
            routes.MapPageRoute("sdk", "sdk/{sample}", "~/designer/sdk.aspx");
            routes.MapPageRoute("view", "designer/{page}", "~/designer/designer.aspx", false, null,
                new RouteValueDictionary { { "page", "[^.]+" } });
        }

        #endregion
    }
}
