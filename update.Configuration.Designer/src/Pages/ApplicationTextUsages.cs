/*
 * Sets the page title once the base page has finished its own load handling.
 */
using System;

namespace update.Configuration.Designer.Pages
{
    public class ApplicationTextUsages : DesignerPage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            PageTitle = "ApplicationTextUsages";
        }
    }
}
