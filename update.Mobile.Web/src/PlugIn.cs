using System.Web.Mvc;
using System.Web.Routing;
using System.Xml.XPath;
using RazorGenerator.Mvc;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using update.Mobile.Models;
using update.Mobile.Web.Lib;

namespace update.Mobile.Web
{
	/// <summary>
	/// Joins the mobile web app to the host: the "mobile.mvc" route, the binder of the save models
	/// and the engine of the precompiled views.
	/// </summary>
	internal sealed class PlugIn : IPlugIn
	{
		private static bool _isInitialized;

		public void Init(IServiceContainer services, XPathNavigator settings)
		{
			if (_isInitialized) { return; }
			_isInitialized = true;
			RouteTable.Routes.MapRoute(WebConstants.MobileRouteName, WebConstants.MobileRootFolder + "/{controller}/{action}",
				new { controller = "home", action = "index" }, new[] { typeof(Controllers.MobileController).Namespace });
			ModelBinders.Binders.Add(typeof(ISaveModel), new SaveModelBinder());
			ViewEngines.Engines.Insert(0, new PrecompiledMvcEngine(typeof(PlugIn).Assembly));
		}

		public void Load() { }

		public void Dispose() { }
	}
}
