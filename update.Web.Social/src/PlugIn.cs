/*
 * Registers this assembly's channels with the service factory and maps the "social" URL to
 * SocialHttpHandler, all during Init. Load does nothing, and Dispose only suppresses finalization.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Web.Routing;
using update.Lib.Contracts;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Web;
using update.Web.Base.Extensions;

namespace update.Web.Social
{
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Instantiated by the hosting environment.")]
	internal sealed class PlugIn : IPlugIn
	{
		/// <summary>
		/// Being static, the flag is shared by all PlugIn instances, so the route is added at most
		/// once per process.
		/// </summary>
		static bool _routesAreInitialized;

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		public void Init(IServiceContainer services, System.Xml.XPath.XPathNavigator settingsNavigator)
		{
			services.Get<IServiceFactory>().RegisterChannels(GetType().Assembly);

			RegisterRoutes(RouteTable.Routes);
		}

		public void Load()
		{
		}

		private static void RegisterRoutes(RouteCollection routes)
		{
			// Without this check, a second Init would add another "social" route to the global
			// RouteTable.
			if (_routesAreInitialized)
				return;
			_routesAreInitialized = true;

			routes.Add(new Route("social", 
				new RouteHttpHandler<SocialHttpHandler>("~/social")));
		}
	}
}
