using System.Web;
using System.Web.Routing;

namespace update.Web.Base.Routing
{
	/// <summary>
	/// A route whose matches answer with the given MIME type unless the handler sets another one;
	/// a type ending in "/*" is completed from the file extension of the requested URL.
	/// </summary>
	public class MimeRoute : Route
	{
		public MimeRoute(string mimeType, string url, IRouteHandler routeHandler)
			: base(url, routeHandler)
		{
			MimeType = mimeType;
		}

		public string MimeType { get; private set; }

		public override RouteData GetRouteData(HttpContextBase httpContext)
		{
			var routeData = base.GetRouteData(httpContext);
			if (routeData != null)
			{
				var mimeType = MimeType;
				if (mimeType.EndsWith("/*"))
					mimeType = MimeMapping.GetMimeMapping(httpContext.Request.Path);
				httpContext.Response.ContentType = mimeType;
			}
			return routeData;
		}
	}
}
