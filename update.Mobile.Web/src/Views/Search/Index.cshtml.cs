namespace update.Mobile.Web.Views.Search{
    #line 1 "..\..\Views\Search\_Header.cshtml"
    using update.Mobile.Models;
    
    #line default
    #line hidden
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    using update.Lib;
    
    #line 2 "..\..\Views\Search\_Header.cshtml"
    using update.Lib.Contracts;
    
    #line default
    #line hidden
    using update.Mobile.Models.Search;
    using update.Mobile.Web;
    
    #line 4 "..\..\Views\Search\_Header.cshtml"
    using update.Mobile.Web.Extensions;
    
    #line default
    #line hidden
    using update.Web.Base;
    using update.Web.Mvc;
    
    #line 3 "..\..\Views\Search\_Header.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\Search\Index.cshtml"
    using update.Mobile.Web;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Search\Index.cshtml"
    using update.Mobile.Extensions;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Search\Index.cshtml"
    using update.Mobile.Web.Lib;
    
    #line default
    #line hidden
    using update.Mobile.Web.Models;
    
    #line 4 "..\..\Views\Search\Index.cshtml"
    using update.Mobile.Web.Extensions;
    
    #line default
    #line hidden
    using update.Mobile.Web.Controllers;
    
    #line 10 "..\..\Views\Search\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\Search\Index.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Search/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<update.Mobile.Models.Search.Search>
    {

#line 7 "..\..\Views\Search\_Header.cshtml"
public System.Web.WebPages.HelperResult Header() {
return new System.Web.WebPages.HelperResult(__razor_helper_writer => {

});
}

        public Index()
        {
        }
        public override void Execute()
        {

#line 3 "..\..\Views\Search\Index.cshtml"
 
	ViewBag.Title = Model.Title;
	Layout = Request.IsAjaxRequest() ? "~/Views/Shared/_MobilePartialLayout.cshtml" : "~/Views/Shared/_MobileLayout.cshtml";

#line default
#line hidden

#line 9 "..\..\Views\Search\Index.cshtml"
 	var shimResults = Model.ResultShims;
				if (shimResults == null) {
					return;
				}


#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"u8-main\"");

WriteLiteral(">\r\n");

#line 15 "..\..\Views\Search\Index.cshtml "
			if (!string.IsNullOrEmpty(Model.Term) || !string.IsNullOrEmpty(Model.FilterName)) {
#line default
#line hidden
WriteLiteral("\t\t<div");

WriteLiteral(" class=\"u8-search-results-header\"");

WriteLiteral(">\r\n\t\t\t<h2");

WriteLiteral(" class=\"u8-search-results-header\"");

WriteLiteral(">\r\n");

#line 18 "..\..\Views\Search\Index.cshtml "
					var action = Model.TopHeader.Items.FirstOrDefault(item => item.Name == "Search");
					if (action != null) {
#line default
#line hidden
WriteLiteral("\t\t\t\t\t\t");

WriteLiteral("<a href=\"");

#line 20 "..\..\Views\Search\Index.cshtml"
                      Write(Url.Mobile(action.Action));

#line default
#line hidden
WriteLiteral("\" target=\"");

#line 20 "..\..\Views\Search\Index.cshtml"
                                              Write(Html.ActionTarget(action.Action));

#line default
#line hidden
WriteLiteral("\">\r\n");

#line 21 "..\..\Views\Search\Index.cshtml "
					}
					if (!string.IsNullOrEmpty(Model.Term)) {
#line default
#line hidden
WriteLiteral("\t\t\t\t\t\t<span>");

#line 22 "..\..\Views\Search\Index.cshtml"
                          Write(Html.Text("TXT_Search_core_3"));

#line default
#line hidden
WriteLiteral("</span> ");

WriteLiteral("<strong>");

#line 22 "..\..\Views\Search\Index.cshtml"
                                                             Write(Model.Term);

#line default
#line hidden
WriteLiteral("</strong>\r\n");

#line 23 "..\..\Views\Search\Index.cshtml "
					}
					if (!string.IsNullOrEmpty(Model.FilterName)) {
#line default
#line hidden

#line 24 "..\..\Views\Search\Index.cshtml"
Write(string.IsNullOrEmpty(Model.Term) ? "" : " - ");

#line default
#line hidden

#line 24 "..\..\Views\Search\Index.cshtml"
                                               Write(Html.Image("filter"));

#line default
#line hidden
WriteLiteral(" <span>");

#line 24 "..\..\Views\Search\Index.cshtml"
                                                                         Write(Model.FilterName);

#line default
#line hidden
WriteLiteral("</span>\r\n");

#line 25 "..\..\Views\Search\Index.cshtml "
					}
				if (action != null) {
#line default
#line hidden
WriteLiteral("\t\t\t\t\t\t");

WriteLiteral("</a>\r\n");

#line 27 "..\..\Views\Search\Index.cshtml "
					}
#line default
#line hidden
WriteLiteral("\r\n\t\t\t</h2>\r\n\t\t</div>\r\n");

#line 30 "..\..\Views\Search\Index.cshtml "
			}
#line default
#line hidden
WriteLiteral("\r\n\t<div");

WriteLiteral(" class=\"u8-search-results container\"");

WriteLiteral(">\r\n");

#line 32 "..\..\Views\Search\Index.cshtml"
         foreach (var shimResult in shimResults) {
#line default
#line hidden
WriteLiteral("\t\t\t<section");

WriteLiteral(" class=\"u8-search-result shim\"");

WriteLiteral(" data-group=\"searchresult\"");

WriteLiteral(" ");

#line 33 "..\..\Views\Search\Index.cshtml"
                                                                               Write(Html.WidgetAttr("View", Url.Mobile(shimResult.ToAction("search/result"))));

#line default
#line hidden
WriteLiteral("></section>\r\n");

#line 34 "..\..\Views\Search\Index.cshtml"
         }
#line default
#line hidden
WriteLiteral("\t</div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
