namespace update.Mobile.Web.Views.Reps{
    #line 1 "..\..\Views\Reps\ParticipantListBody.cshtml"
    using update.Mobile.Models.Meetings;
    
    #line default
    #line hidden
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Reps/ParticipantListBody.cshtml")]
    public class ParticipantListBody : System.Web.Mvc.WebViewPage<System.Collections.Generic.IList<update.Mobile.Models.Meetings.MeetingParticipant>>
    {
        public ParticipantListBody()
        {
        }
        public override void Execute()
        {

#line 2 "..\..\Views\Reps\ParticipantListBody.cshtml"
  
	foreach (var item in Model) {

#line default
#line hidden

#line 3 "..\..\Views\Reps\ParticipantListBody.cshtml"
Write(Html.EditorFor(_ => item));

#line default
#line hidden

#line 3 "..\..\Views\Reps\ParticipantListBody.cshtml"
                           
	}
#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
