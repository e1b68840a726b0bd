/*
 * Adds the route that sends mobile.axd requests to MobileHttpHandler when the host calls Init;
 * Load does nothing and Dispose only suppresses finalization.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Web.Routing;
using System.Xml.XPath;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Hosting;
using update.Lib.Web;

namespace update.Mobile.Services
{
	/// <summary>
	/// The configuration plugin class.
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
	internal sealed class PlugIn : IPlugIn, IDisposable
	{
		#region Dispose
		/// <summary>
		/// Releases all used resources.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
		#endregion

		#region RegisterRoutes
		/// <summary>
		/// Static, so the flag is shared by every instance: a second Init call returns early and
		/// does not add the same route twice.
		/// </summary>
		private static bool _routesAreInitialized;

		private static void RegisterRoutes(ICollection<RouteBase> routes)
		{
			if (_routesAreInitialized)
				return;
			_routesAreInitialized = true;
			routes.Add(new Route("mobile.axd", new RouteHttpHandler<Web.MobileHttpHandler>("~/mobile.axd")));
		}
		#endregion

		#region Init
		public void Init(IServiceContainer services, XPathNavigator settingsNavigator)
		{
			RegisterRoutes(RouteTable.Routes);
		}
		#endregion

		#region Load
		public void Load() { }
		#endregion
	}
}
