using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.ComponentModel;
using System.IO;
using update.Web.Base.Contracts.Services;
using update.Web.Base.Extensions;
using update.Lib.Extensions;
using update.Lib;
using update.Lib.Tools;
using update.Lib.Collections;

namespace update.Configuration.Designer.Controls {
    /// <summary>
    /// Control for rendering the HTML head part for SDK Pages
    /// </summary>
    public class SdkHtmlHead : HtmlHead {


        /// <summary>
        /// Builds the scripts for this instance.
        /// </summary>
        protected override IEnumerable<string> BuildScripts() {
            // The SDK sample script is appended after the base scripts, so it loads after them.
            return base.BuildScripts().Concat(new[] { "~/sdk/scripts/samples.js" });
        }


        /// <summary>
        /// Builds the styles for this instance.
        /// </summary>
        protected override IEnumerable<string> BuildStyles() {
            // This path is relative to StylesFolderUri, which WriteStyles prepends.
            return base.BuildStyles().Concat(new[] { "base/pages/sdk.css" });
        }

        /// <summary>
        /// Builds the title for this instance.
        /// </summary>
        protected override string BuildTitle() {
            string title = this.Title;
            if (title == null) {
                // Without a Title the page file name is used, for example "~/sdk/my_page.aspx"
                // gives "my_page".
                title = Path.GetFileNameWithoutExtension(this.Page.AppRelativeVirtualPath);
            }
            // Pascal casing happens before underscores become spaces, so the result depends on how
            // ToPascalCase treats underscores.
            title = title.ToPascalCase().Replace("_", " ");
            return "Belnevo CRM designer SDK - " + title;
        }
    }
}
