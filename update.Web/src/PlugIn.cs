/*
 * Sets up the web application's plug-in. Init registers this assembly's channels with the service
 * factory and adds the URL routes, Load resolves IWebApplication so that start-up failures appear
 * at load time, and Dispose releases the services reference.
 */
using System;
using System.Web.Mvc;
using System.Web.Routing;
using System.Xml.XPath;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Web;
using update.Web.Base.Channels;
using update.Web.Base.CodeAnalysis;
using update.Web.Base.Extensions;
using update.Web.Base.Routing;
using update.Web.Contracts;
using update.Web.Offline;
using update.Web.WebServices;

namespace update.Web
{
	internal sealed class PlugIn : IPlugIn
	{
		#region Fields

		private IServiceContainer _services;
		/// <summary>
		/// The flag is static, so the routes are added once per application domain even if several
		/// instances are initialized.
		/// </summary>
		private static bool _routesAreInitialized;

		#endregion

		#region Public Methods and Operators

		public void Dispose()
		{
			GC.SuppressFinalize(this);
			_services = null;
		}

		public void Init(IServiceContainer services, XPathNavigator settingsNavigator)
		{
			_services = services;
			
			_services.Get<IServiceFactory>().RegisterChannels(GetType().Assembly);

			RegisterRoutes(RouteTable.Routes);
		}

		public void Load()
		{
			//This call is required to spit out an eventual exception during application start-up and to display the exception report correctly on HTML error pages
			_services.Get<IWebApplication>();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Routes are matched in the order they are added, so specific patterns come first.
		/// "crm/error" is added before "crm/{page}", whose constraint allows no dot in the page
		/// name.
		/// </summary>
		static void RegisterRoutes(RouteCollection routes)
		{
			if(_routesAreInitialized)
			{
				return;
			}

			_routesAreInitialized = true;

			routes.MapPageRoute("error", "crm/error", "~/crm/error.aspx");
			routes.MapPageRoute("unsupported", "unsupported", "~/crm/unsupported.aspx");
			routes.MapPageRoute("view", "crm/{page}", "~/crm/crm.aspx", false, null, new RouteValueDictionary(new { page = @"[^.]+" }));
			// The ignore rule comes before the sdk page route, so a sample request that has an
			// extension, such as "sdk/demo.js", is not sent to sdk.aspx.
			routes.Ignore("sdk/{sample}.{ext}");
			routes.MapPageRoute("sdk", "sdk/{sample}", "~/crm/sdk.aspx");
			routes.Add(new Route("api/{channel}/{*url}", new RouteHttpHandler<ChannelHttpHandler>("~/api/{channel}/{*url}")));
			routes.Add(new Route("api-r/{channel}/{*url}", new RouteHttpHandler<ChannelHttpHandlerReadOnly>("~/api-r/{channel}/{*url}")));
			// AddOrReplace swaps in these named routes even when a route with the same name is
			// already registered.
			routes.AddOrReplace("styles", new MimeRoute("text/css", "styles/current/{*url}", new RouteHttpHandler<update.Web.Base.Css.CssHttpHandler>("~/styles") { CheckAccessToPath = false }));
			routes.AddOrReplace("images", new MimeRoute("image/*", "images/current/{*url}", new RouteHttpHandler<update.Web.Base.ImageHttpHandler>("~/images") { CheckAccessToPath = false }));
			routes.AddOrReplace("scripts", new Route("scripts/.compiler", new RouteHttpHandler<update.Web.Base.ScriptsHttpHandler>("~/scripts/.compiler") { CheckAccessToPath = false }));

			// The coverage scripts route exists only when a coverage file path is configured.
			if (IstanbulHttpHandler.Settings.IstanbulFilePath != null)
			{
				routes.AddOrReplace("scripts.coverage", new Route("scripts.coverage/{*url}", new RouteHttpHandler<IstanbulHttpHandler>("~/scripts.coverage") { CheckAccessToPath = false }));
			}

			// The client, offline and odata routes are added ahead of "crm/services/{service}",
			// because that pattern would otherwise also match "crm/services/offline".
			routes.Add(new Route("crm/services/client/{*url}", new RouteHttpHandler<ServiceClientHttpHandler>("~/crm/services/client")));
			routes.Add(new Route("crm/services/offline", new RouteHttpHandler<OfflineServerHttpHandler>("~/crm/services/offline")));
			routes.Add(new Route("crm/services/odata/{*url}", new RouteHttpHandler<ODataHttpHandler>("~/crm/services/odata")));
			routes.Add(new Route("crm/services/{service}", new RouteHttpHandler<WebServiceHttpHandler>("~/crm/services")));
			routes.AddOrReplace("log", new Route("api-log", new RouteHttpHandler<update.Web.Base.LogHttpHandler>("~/api-log") { CheckAccessToPath = false }));

		}
		#endregion
	}
}
