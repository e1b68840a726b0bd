/*
 * Writes two script variables for the processes-and-roles page: a flag derived from the NoLinks
 * query value and the configuration IN clause text.
 */
namespace update.Configuration.Designer.Pages
{
    using System;

    using update.Configuration.Extensions;

    public class ProcessesAndRoles : DesignerPage
    {
        private string _noLinks;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            _noLinks = Request.QueryString.GetString("NoLinks");
        }

        protected void WriteScript()
        {
            // The flag is true only when NoLinks is absent or empty; any non-empty value, even
            // "false", writes false.
            Response.WriteVar("noLinks", string.IsNullOrEmpty(_noLinks));
            
            Response.WriteVar("configInStr", GetConfigInClause());
        }
    }
}
