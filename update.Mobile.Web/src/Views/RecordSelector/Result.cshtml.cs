namespace update.Mobile.Web.Views.RecordSelector{
    #line 1 "..\..\Views\RecordSelector\Result.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    using update.Mobile.Models.Search;
    using update.Mobile.Extensions;
    using System.Linq;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/RecordSelector/Result.cshtml")]
    public class Result : System.Web.Mvc.WebViewPage<update.Mobile.Models.Search.SearchResult>
    {
        public Result()
        {
        }
        public override void Execute()
        {

#line 6 "..\..\Views\RecordSelector\Result.cshtml"
  if (Model.HideIfEmpty) { 
		if (Model.Records == null || Model.Records.Items == null || Model.Records.Items.Count <= 0) {
			return;
		}

	}

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("<section");

WriteLiteral(" class=\"u8-search-result\"");

WriteLiteral(">\r\n");

#line 15 "..\..\Views\RecordSelector\Result.cshtml"
	 if (Model.Header != null && !string.IsNullOrEmpty(Model.Header.Text)) {
#line default
#line hidden
WriteLiteral("\t\t<h2>");

#line 16 "..\..\Views\RecordSelector\Result.cshtml"
      Write(Model.Header.Text);

#line default
#line hidden
WriteLiteral("</h2>\r\n");

#line 17 "..\..\Views\RecordSelector\Result.cshtml"
	}

#line default
#line hidden
WriteLiteral("\t");

#line 18 "..\..\Views\RecordSelector\Result.cshtml"
 if (Model.Records != null) {
Write(Html.Partial("RecordList", Model.Records));
 }

#line default
#line hidden
WriteLiteral("</section>");

        }
    }
}
#pragma warning restore 1591
