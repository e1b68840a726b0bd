using System.Web.UI;
using System.ComponentModel;
using update.Lib.Extensions;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Collections;
using update.Web.Base;
namespace update.Configuration.Designer.Controls {
    /// <summary>
    /// Defines the different footer button types (Back, Close)
    /// </summary>
    public enum FooterButtonType {

        /// <summary>
        /// Back button
        /// </summary>
        Back,

        /// <summary>
        /// Close button
        /// </summary>
        Close
    }


    /// <summary>
    /// Control that supports rendering a footer bar for a DesignerPage
    /// </summary>
    public class Footer : Control {

        /// <summary>
        /// Gets or sets the <see cref="FooterButtonType"/>. Default = Back
        /// </summary>
        public FooterButtonType ButtonType { get; set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="Footer"/> class
        /// </summary>
        public Footer() {
            this.ButtonType = FooterButtonType.Back;
        }


        /// <summary>
        /// Renders this instance
        /// </summary>
        /// <param name="writer">The <see cref="HtmlTextWriter"/> object that represents the output stream to render HTML content on the client.</param>
        protected override void Render(HtmlTextWriter writer) {
            // The footer renders nothing at all on pages that are not a DesignerPage.
            DesignerPage page = this.Page as DesignerPage;
            if (page == null) return;
            writer.Write("<table style='width:100%;' class='u8-label u8-margin-topx2'><tr>");
            // Only Back and Close are handled; any other value renders just the version cell.
            if (this.ButtonType == FooterButtonType.Back) {
                writer.Write("<td>");
                // The onclick string names a client-side function that the page script must
                // define.
                Extensions.WriteButton(writer, "Back", "btnBack_onclick()", "btnBack");
                writer.Write("</td>");
            }
            else if (this.ButtonType == FooterButtonType.Close) {
                writer.Write("<td>");
                Extensions.WriteButton(writer, "Close", "btnClose_onclick()", "btnClose");
                writer.Write("</td>");
            }
            writer.Write("<td style='text-align:left;'>");
            // This call is not given the writer, so where its output lands depends on Settings.
            Settings.WriteVersionInfo("Visit ");
            writer.Write("</td></tr></table>");
        }
    }
}
