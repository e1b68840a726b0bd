/*
 * Builds a redirect target from the URL, the URL parameters, up to three record uids and three
 * info-area ids, then decides how to leave the page. A target classed as internal is redirected to
 * at once. Any other target stays on this page with a navigation message containing the
 * HTML-encoded combined URL, which is worded as a warning when the target is classed as new.
 */
using System.Collections.Generic;
using System.Web;
using update.Configuration;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Lib;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Web.Base;
using update.Web.Contracts;
using update.Web.Lib;
using update.Web.Services;

namespace update.Web.Pages
{
    [PageParameters]
    public class Redirect : BasePage
    {
        [RecordUidPageParameter(Name = "uid", DeprecatedName = "InfoArea/RecID")]
        public update.Crm.Contracts.RecordUid Uid1 { get; set; }

        [RecordUidPageParameter(Name = "uid2", DeprecatedName = "InfoArea2/RecID2")]
        public update.Crm.Contracts.RecordUid Uid2 { get; set; }

        [RecordUidPageParameter(Name = "uid3", DeprecatedName = "InfoArea3/RecID3")]
        public update.Crm.Contracts.RecordUid Uid3 { get; set; }

        [PageParameter(Name = "infoAreaId4", DeprecatedName = "ParentInfoArea4")]
        public string InfoAreaId4 { get; set; }

        [PageParameter(Name = "infoAreaId5", DeprecatedName = "ParentInfoArea5")]
        public string InfoAreaId5 { get; set; }

        [PageParameter(Name = "infoAreaId6", DeprecatedName = "ParentInfoArea6")]
        public string InfoAreaId6 { get; set; }

        [PageParameter(Name = "URL", DeprecatedName = "URLPage")]
        public string Url { get; set; }

        [PageParameter(Name = "URLParameters")]
        public string UrlParameters { get; set; }

        /// <summary>
        /// whether the navigation target is new (i.e. different from the previous page and the website domain)
        /// </summary>
        protected bool WarnOnNavigate { get; set; }

        protected string CombinedUrl { get; set; }

        protected string NavigationMessage { get; set; }

        protected override void OnGet()
        {
            base.OnGet();

            var builder = new RedirectUrlBuilder(Services)
            {
                Options = new RedirectUrlBuilderOptions()
                {
                    Url = Url,
                    UrlParameters = UrlParameters,
                    Uid1 = Uid1,
                    Uid2 = Uid2,
                    Uid3 = Uid3,
                    InfoAreaId4 = InfoAreaId4,
                    InfoAreaId5 = InfoAreaId5,
                    InfoAreaId6 = InfoAreaId6
                }
            };

            CombinedUrl = builder.Execute();
            // Reset before the check, so every outcome other than New ends without the warning.
            WarnOnNavigate = false;

            var webApplication = Services.Get<IWebApplication>();
            // The check looks at the raw Url parameter, not at CombinedUrl built from it.
            NavigationCheck checkResult = webApplication.CheckNavigationToUrl(Url);

            switch (checkResult)
            {
                case NavigationCheck.Internal:
                    // endResponse: true ends the request here, so no navigation message is built
                    // for internal targets.
                    Response.Redirect(CombinedUrl, endResponse: true);
                    return;

                case NavigationCheck.New:
                    WarnOnNavigate = true;
                    break;
            }

            // Text 99 is chosen for new targets and text 100 for every other non-internal result.
            string warningMessage = WarnOnNavigate
                        ? update.Configuration.Texts.Current.TXT_error_text_99
                        : update.Configuration.Texts.Current.TXT_error_text_100;

            // FormatVar fills the url placeholder of the chosen template; encoding the URL first
            // keeps characters such as < or & from being read as markup.
            NavigationMessage = warningMessage.FormatVar(new Dictionary<string, object> { { "url", HttpUtility.HtmlEncode(CombinedUrl) } });
        }
    }
}
