// Stand-in for RazorGenerator.Mvc's view engine of precompiled Razor views (RazorGenerator.Mvc is not served).
// It holds only what update.Mobile.Web uses: the engine over an assembly, which finds a view class compiled into it
// by its [PageVirtualPath] and renders it the way MVC renders a Razor view (view start pages, then the page within
// the layout the page names); update.Mobile.Web names no master view, so none is taken from the caller.
namespace RazorGenerator.Mvc
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Web.Mvc;
	using System.Web.WebPages;

	public class PrecompiledMvcEngine : VirtualPathProviderViewEngine
	{
		private readonly IDictionary<string, Type> _views;

		public PrecompiledMvcEngine(Assembly assembly)
		{
			_views = assembly.GetTypes()
				.Where(type => typeof(WebViewPage).IsAssignableFrom(type) && !type.IsAbstract)
				.Select(type => new { Type = type, Path = type.GetCustomAttribute<PageVirtualPathAttribute>() })
				.Where(view => view.Path != null)
				.ToDictionary(view => view.Path.VirtualPath, view => view.Type, StringComparer.OrdinalIgnoreCase);

			ViewLocationFormats = PartialViewLocationFormats = MasterLocationFormats = new[]
			{
				"~/Views/{1}/{0}.cshtml", "~/Views/Shared/{0}.cshtml"
			};
			FileExtensions = new[] { "cshtml" };
		}

		protected override bool FileExists(ControllerContext controllerContext, string virtualPath)
		{
			return _views.ContainsKey(virtualPath);
		}

		protected override IView CreatePartialView(ControllerContext controllerContext, string partialPath)
		{
			return new PrecompiledMvcView(partialPath, _views[partialPath], false, FileExtensions);
		}

		protected override IView CreateView(ControllerContext controllerContext, string viewPath, string masterPath)
		{
			return new PrecompiledMvcView(viewPath, _views[viewPath], true, FileExtensions);
		}
	}

	public class PrecompiledMvcView : IView
	{
		private readonly Type _type;
		private readonly bool _runViewStartPages;
		private readonly IEnumerable<string> _viewStartFileExtensions;

		public PrecompiledMvcView(string virtualPath, Type type, bool runViewStartPages, IEnumerable<string> viewStartFileExtensions)
		{
			VirtualPath = virtualPath;
			_type = type;
			_runViewStartPages = runViewStartPages;
			_viewStartFileExtensions = viewStartFileExtensions;
		}

		public string VirtualPath { get; }

		public void Render(ViewContext viewContext, TextWriter writer)
		{
			var page = (WebViewPage)Activator.CreateInstance(_type);
			page.VirtualPath = VirtualPath;
			page.ViewContext = viewContext;
			page.ViewData = viewContext.ViewData;
			page.InitHelpers();

			WebPageRenderingBase startPage = null;
			if (_runViewStartPages) { startPage = StartPage.GetStartPage(page, "_ViewStart", _viewStartFileExtensions); }
			page.ExecutePageHierarchy(new WebPageContext(viewContext.HttpContext, page, null), writer, startPage);
		}
	}
}
