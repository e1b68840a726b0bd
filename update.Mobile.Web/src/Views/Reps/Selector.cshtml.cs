namespace update.Mobile.Web.Views.Reps{
    #line 1 "..\..\Views\Reps\Selector.cshtml"
    using update.Mobile.Models.Reps;
    
    #line default
    #line hidden
    using System;
    using System.Collections.Generic;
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
    using update.Mobile.Models.Search;
    using update.Mobile.Web;
    using update.Mobile.Web.Controllers;
    using update.Mobile.Web.Extensions;
    using update.Mobile.Web.Lib;
    using update.Mobile.Web.Models;
    using update.Web.Base;
    using update.Web.Mvc;
    
    #line 1 "..\..\Views\Reps\_Selector.cshtml"
    using update.Mobile.Web.Extensions;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\_ViewStart.cshtml"
    using update.Mobile.Extensions;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\_ViewStart.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Reps\Selector.cshtml"
    using update.Mobile.Web;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Reps\Selector.cshtml"
    using update.Mobile.Web.Models;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Reps/Selector.cshtml")]
    public class Selector : System.Web.Mvc.WebViewPage<update.Mobile.Models.Reps.Reps>
    {
        public Selector()
        {
        }
        public override void Execute()
        {

#line 3 "..\..\Views\Reps\Selector.cshtml"
 
	ViewBag.Title = Model.Title;
	Layout = Request.IsAjaxRequest() ? "~/Views/Shared/_MobilePartialLayout.cshtml" : "~/Views/Shared/_MobileLayout.cshtml";

	var id = Html.UniqueId();
	var resultId = Html.UniqueId();


#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"u8-selector borderless\"");

WriteLiteral(">\r\n");

#line 11 "..\..\Views\Reps\Selector.cshtml"
     if (Model.Title != null) {
#line default
#line hidden
WriteLiteral("        <h2>");

#line 12 "..\..\Views\Reps\Selector.cshtml"
      Write(Model.Title);

#line default
#line hidden
WriteLiteral("</h2>\r\n");

#line 13 "..\..\Views\Reps\Selector.cshtml"
    }
#line default
#line hidden
WriteLiteral("    <form");

WriteAttribute("action", Tuple.Create<System.String, System.Int32>(" action=\"", 491), Tuple.Create<System.String, System.Int32>("\"", 542)
, Tuple.Create(Tuple.Create("", 500), Tuple.Create<System.Object, System.Int32>(Url.Mobile(((update.Mobile.Models.Reps.RepsOptions) Model).ToAction("reps/search")), 500), false)
);

WriteLiteral(" method=\"POST\"");

WriteAttribute("target", Tuple.Create<System.String, System.Int32>(" target=\"", 557), Tuple.Create<System.String, System.Int32>("\"", 570)
, Tuple.Create(Tuple.Create("", 566), Tuple.Create<System.String, System.Int32>("#", 566), true)
, Tuple.Create(Tuple.Create("", 567), Tuple.Create<System.Object, System.Int32>(resultId, 567), false)
);

WriteLiteral(" class=\"u8-search\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

#line 14 "..\..\Views\Reps\Selector.cshtml"
   Write(Html.Partial("SearchInput", new SearchInput { GhostText = Model.GhostText, Id = id, Term = ((update.Mobile.Models.Reps.RepsOptions) Model).Term, Heading = "Search (TODO! Localize)" }));

#line default
#line hidden
WriteLiteral("\r\n    </form>\r\n    <div");

WriteLiteral(" class=\"u8-search-results container\"");

WriteLiteral(">\r\n        <section");

WriteAttribute("id", Tuple.Create<System.String, System.Int32>(" id=\"", 827), Tuple.Create<System.String, System.Int32>("\"", 835)
, Tuple.Create(Tuple.Create("", 832), Tuple.Create<System.Object, System.Int32>(resultId, 832), false)
);

WriteLiteral(">");

#line 16 "..\..\Views\Reps\Selector.cshtml"
                   Write(Html.Partial("RepList", Model.List));

#line default
#line hidden
WriteLiteral("</section>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
