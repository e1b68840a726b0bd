namespace update.Mobile.Web.Views.Favorites{
    #line 1 "..\..\Views\Favorites\Index.cshtml"
    using update.Mobile.Models.Search;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    using update.Lib;
    using update.Lib.Contracts;
    using update.Mobile.Models;
    using update.Mobile.Models.Meetings;
    using update.Mobile.Models.Reps;
    using update.Mobile.Web;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Favorites/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<update.Mobile.Models.Favorites>
    {
        public Index()
        {
        }
        public override void Execute()
        {

#line 2 "..\..\Views\Favorites\Index.cshtml"
  
	ViewBag.Title = Model.Title;
	Layout = Request.IsAjaxRequest() ? "~/Views/Shared/_MobilePartialLayout.cshtml" : "~/Views/Shared/_MobileLayout.cshtml";

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("<article");

WriteLiteral(" class=\"u8-main container u8-margin-top\"");

WriteLiteral(">\r\n");

WriteLiteral("\t");

#line 8 "..\..\Views\Favorites\Index.cshtml"
Write(Html.Partial("RecordList", Model.Records));

#line default
#line hidden
WriteLiteral("\r\n</article>");

        }
    }
}
#pragma warning restore 1591
