using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace update.Web.Mvc.Extensions
{
	public static class HtmlHelperExtensions
	{
		/// <summary>
		/// The stylesheet links: the file from the current style folder, then the extra ones.
		/// </summary>
		public static HtmlString Styles(this HtmlHelper helper, string file, IEnumerable<string> extra)
		{
			var url = new UrlHelper(helper.ViewContext.RequestContext);
			var html = new StringBuilder();
			foreach (var style in new[] { "~/styles/current/" + file }.Concat(extra ?? Enumerable.Empty<string>()))
			{
				var link = new TagBuilder("link");
				link.MergeAttribute("rel", "stylesheet");
				link.MergeAttribute("href", url.Content(style.StartsWith("~/") || style.StartsWith("/") ? style : "~/styles/current/" + style));
				html.Append(link.ToString(TagRenderMode.SelfClosing));
			}
			return new HtmlString(html.ToString());
		}
	}

	public static class Bootstrap
	{
		/// <summary>
		/// The grid column class for a width in 12ths.
		/// </summary>
		public static string Col(int width)
		{
			return "col-xs-" + width;
		}
	}
}
