/*
 * Renders a Razor view, given by its virtual path, to any TextWriter outside the controller
 * pipeline. It builds the page, its view context and its page context from the current
 * HttpContext, with the model as view data and empty temp data. It then runs the page hierarchy
 * into the writer.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;
using update.Lib.Contracts.Annotations;

namespace update.Web.Mvc
{
	internal static class MvcTools
	{
		public static void RenderView([NotNull] TextWriter output, [NotNull] string virtualPath, object model)
		{
			if (output == null) throw new ArgumentNullException("output");
			if (virtualPath == null) throw new ArgumentNullException("virtualPath");
			// The cast throws if the path does not compile to a WebViewPage.
			var page = (WebViewPage)WebViewPage.CreateInstanceFromVirtualPath(virtualPath);
			// HttpContext.Current must be set. The wrapper rejects null, so calls from outside a
			// request fail.
			var context = new HttpContextWrapper(HttpContext.Current);
			var pageContext = new WebPageContext(context, page, model);
			var controllerContext = new ViewContext
			{
				HttpContext = context,
				ViewData = new ViewDataDictionary
				{
					Model = model
				},
				TempData = new TempDataDictionary()
			};
			page.VirtualPath = virtualPath;
			page.ViewContext = controllerContext;
			page.ViewData = controllerContext.ViewData;
			// The view context and view data are assigned first because InitHelpers builds the
			// page helpers from them.
			page.InitHelpers();
			page.ExecutePageHierarchy(pageContext, output);
		}
	}
}
