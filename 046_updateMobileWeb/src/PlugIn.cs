using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.WebPages;
using System.Xml.XPath;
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
			ViewEngines.Engines.Insert(0, new PrecompiledViewEngine());
		}

		public void Load() { }

		public void Dispose() { }
	}

	/// <summary>
	/// Finds the views compiled into this assembly by their [PageVirtualPath].
	/// </summary>
	internal sealed class PrecompiledViewEngine : VirtualPathProviderViewEngine
	{
		private static readonly Dictionary<string, Type> _views = typeof(PrecompiledViewEngine).Assembly.GetTypes()
			.Where(t => typeof(WebViewPage).IsAssignableFrom(t))
			.Select(t => new { Type = t, Attribute = (PageVirtualPathAttribute)Attribute.GetCustomAttribute(t, typeof(PageVirtualPathAttribute)) })
			.Where(v => v.Attribute != null)
			.ToDictionary(v => v.Attribute.VirtualPath, v => v.Type, StringComparer.OrdinalIgnoreCase);

		public PrecompiledViewEngine()
		{
			ViewLocationFormats = PartialViewLocationFormats = new[] { "~/Views/{1}/{0}.cshtml", "~/Views/Shared/{0}.cshtml" };
			MasterLocationFormats = new[] { "~/Views/Shared/{0}.cshtml" };
		}

		protected override bool FileExists(ControllerContext controllerContext, string virtualPath)
		{
			return _views.ContainsKey(virtualPath);
		}

		protected override IView CreatePartialView(ControllerContext controllerContext, string partialPath)
		{
			return new PrecompiledView(partialPath, null);
		}

		protected override IView CreateView(ControllerContext controllerContext, string viewPath, string masterPath)
		{
			return new PrecompiledView(viewPath, masterPath);
		}

		private sealed class PrecompiledView : IView
		{
			private readonly string _path;
			private readonly string _layout;

			public PrecompiledView(string path, string layout)
			{
				_path = path;
				_layout = layout;
			}

			public void Render(ViewContext viewContext, System.IO.TextWriter writer)
			{
				var page = (WebViewPage)Activator.CreateInstance(_views[_path]);
				page.VirtualPath = _path;
				page.ViewContext = viewContext;
				page.ViewData = viewContext.ViewData;
				page.InitHelpers();
				if (!string.IsNullOrEmpty(_layout)) { page.Layout = _layout; }
				page.ExecutePageHierarchy(new WebPageContext(viewContext.HttpContext, null, null), writer, null);
			}
		}
	}
}
