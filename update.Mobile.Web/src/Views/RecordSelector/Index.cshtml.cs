namespace update.Mobile.Web.Views.RecordSelector{
    #line 1 "..\..\Views\RecordSelector\Index.cshtml"
    using update.Mobile.Web.Models;
    
    #line default
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    using update.Lib;
    
    #line 2 "..\..\Views\RecordSelector\Index.cshtml"
    using update.Lib.Contracts;
    
    #line default
    #line hidden
    using update.Mobile.Models.Search;
    
    #line 3 "..\..\Views\RecordSelector\Index.cshtml"
    using update.Mobile.Models;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\RecordSelector\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\RecordSelector\Index.cshtml"
    using update.Mobile.Models.Meetings;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\RecordSelector\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\RecordSelector\Index.cshtml"
    using update.Mobile.Models.Reps;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\RecordSelector\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\RecordSelector\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\RecordSelector\Index.cshtml"
    
    #line default
    #line hidden
    using update.Mobile.Web;
    
    #line 12 "..\..\Views\RecordSelector\Index.cshtml"
    
    #line default
    #line hidden
    using update.Mobile.Web.Controllers;
    using update.Mobile.Web.Extensions;
    using update.Mobile.Web.Lib;
    using update.Mobile.Web.Models;
    using update.Web.Base;
    using update.Web.Mvc;
    
    #line 1 "..\..\Views\_ViewStart.cshtml"
    using update.Mobile.Extensions;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\RecordSelector\Index.cshtml"
    using update.Mobile.Web.Extensions;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/RecordSelector/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<update.Mobile.Models.Search.RecordSelector>
    {
        public Index()
        {
        }
        public override void Execute()
        {

#line 3 "..\..\Views\RecordSelector\Index.cshtml"
 
	ViewBag.Title = Model.Title;
	Layout = Request.IsAjaxRequest() ? "~/Views/Shared/_MobilePartialLayout.cshtml" : "~/Views/Shared/_MobileLayout.cshtml";
	var model = Model;

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"u8-selector borderless\"");

WriteLiteral(">\r\n\t<form");

WriteLiteral(" class=\"u8-search\"");

WriteAttribute("action", Tuple.Create<System.String, System.Int32>(" action=\"", 383), Tuple.Create<System.String, System.Int32>("\"", 448)
, Tuple.Create(Tuple.Create("", 392), Tuple.Create<System.Object, System.Int32>(Url.Mobile(((update.Mobile.Models.Search.RecordSelectorOptions) Model).ToActionWithoutTerm("recordselector")), 392), false)
);

WriteLiteral(">\r\n");

WriteLiteral("\t\t");

#line 9 "..\..\Views\RecordSelector\Index.cshtml"
Write(Html.Partial("SearchInput", new SearchInput() { GhostText = model.GhostText, Term = ((update.Mobile.Models.Search.SearchOptions) model).Term, Heading = "Search (TODO! Localize)" }));

#line default
#line hidden
WriteLiteral("\r\n\t</form>\r\n\r\n");

#line 12 "..\..\Views\RecordSelector\Index.cshtml "
		 if (!String.IsNullOrEmpty(((update.Mobile.Models.Search.SearchOptions) Model).Term)) {
#line default
#line hidden
WriteLiteral("\t\t<div");

WriteLiteral(" class=\"u8-search-results-header\"");

WriteLiteral(">\r\n\t\t\t<h2");

WriteLiteral(" class=\"u8-search-results-header\"");

WriteLiteral(">\r\n\t\t\t\t<span>");

#line 15 "..\..\Views\RecordSelector\Index.cshtml"
                  Write(Html.Text("TXT_Search_core_3"));

#line default
#line hidden
WriteLiteral("</span>\r\n\t\t\t\t<strong>");

#line 16 "..\..\Views\RecordSelector\Index.cshtml"
                Write(((update.Mobile.Models.Search.SearchOptions) Model).Term);

#line default
#line hidden
WriteLiteral("</strong>\r\n\t\t\t</h2>\r\n\t\t</div>\r\n");

#line 18 "..\..\Views\RecordSelector\Index.cshtml "
		}

#line default
#line hidden
WriteLiteral("\r\n\t<div");

WriteLiteral(" class=\"u8-search-results container\"");

WriteLiteral(">\r\n\t\t<section");

WriteLiteral(" class=\"u8-search-result shim\"");

WriteLiteral(" data-group=\"searchresult\"");

WriteLiteral("\r\n\t\t\t");

#line 21 "..\..\Views\RecordSelector\Index.cshtml"
       Write(Html.WidgetAttr("View", Url.Mobile(((update.Mobile.Models.Search.SearchOptions) model).ToAction("recordselector/result"))));

#line default
#line hidden
WriteLiteral("></section>\r\n\t</div>\r\n\r\n</div>");

        }
    }
}
#pragma warning restore 1591
