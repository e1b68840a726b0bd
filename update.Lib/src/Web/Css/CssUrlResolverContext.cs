/*
 * Carries a URL to resolve and the URL of the sheet it came from.
 */
namespace update.Lib.Web.Css {
    public class CssUrlResolverContext {
        public string ParentUrl { get; set; }

        public string Url { get; set; }
    }
}
