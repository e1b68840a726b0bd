using System.Web.UI;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Collections;
using System.Web;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Services;
using update.Lib;

namespace update.Configuration.Designer.Controls {
    /// <summary>
    /// Supports rendering of a HTML button
    /// </summary>
    public class Button : Control {

        /// <summary>
        /// Gets or sets the <c>title</c> attribute of the HTML element
        /// </summary>
        public string Text { get; set;}

        /// <summary>
        /// Gets or sets the <c>onclick</c> attribute of the HTML element
        /// </summary>
        public string OnClick { get; set; }
        
        /// <summary>
        /// Gets or sets the <c>name</c> attribute of the HTML element
        /// </summary>
        public string Name { get; set;}

       
        /// <summary>
        /// Renders this instance
        /// </summary>
        /// <param name="writer">The <see cref="HtmlTextWriter"/> object that represents the output stream to render HTML content on the client.</param>
        protected override void Render(HtmlTextWriter writer) {
            // Text is written as the title attribute, OnClick as onclick and Name as name.
            Extensions.WriteButton(writer, this.Text, this.OnClick, this.Name);
        }
    }
}
