/*
 * Extends the base head for SDK pages. It appends a samples script and an SDK stylesheet after the
 * base lists, and puts a fixed SDK label in front of the base title.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using update.Lib.Extensions;

namespace update.Web.Controls
{
	[ToolboxData("<{0}:SdkHead runat=\"server\"></{0}:SdkHead>")]
	public class SdkHead : Head
	{
		#region Protected methods

		protected override IEnumerable<string> BuildScripts()
		{
			return base.BuildScripts().Concat(new[] {
				"~/sdk/scripts/samples.js"
			});
		}

		protected override IEnumerable<string> BuildStyles()
		{
			return base.BuildStyles().Concat(new[] {
				"base/pages/sdk.css"
			});
		}

		protected override PageTitle BuildTitle()
		{
			var pageTitle = base.BuildTitle();
			// Underscores left after ToPascalCase become spaces.
			pageTitle.Title = "Belnevo CRM web SDK - " + pageTitle.Title.ToPascalCase().Replace("_", " ");
			return pageTitle;
		}

		#endregion
	}
}
