/*
 * Shows and saves one analysis function row of portal_stat_function. On POST, OnLoad first saves
 * the posted FunctionName and Description through the DAO, but only when the row's configid equals
 * the current ConfigId. On every request it then reloads the row and fills the fields that
 * WritePage renders as an HTML table and that WriteScripts exposes as a readonly flag. A row owned
 * by another configuration is shown read-only and gets no PackageContext.
 */
namespace update.Configuration.Designer.Pages
{
    using System;
    using System.Globalization;
    using System.Web;
    using update.Configuration.Designer.Data;

    public class AnalysisFunction : DesignerPage
    {
        private bool _readonly;
        private string _description;
        private string _functionName;
        private string _unitName;

        /// <summary>
        /// Stays -1 until a row is found; afterwards it holds that row's configid, which may differ
        /// from ConfigId.
        /// </summary>
        private int _configId = -1;

        protected int FunctionId { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
            {
                // Save
                FunctionId = Request.Form.GetInt32("id");

                var entity = new update.Configuration.Entities.AnalysisFunction
                                 {
                                     Id = FunctionId,
                                     FunctionName = Request.Form.GetTrimmedString("FunctionName"),
                                     Description = Request.Form.GetTrimmedString("Description")
                                 };

                // Ownership is checked in the database before saving, so a posted id that is
                // missing or belongs to another configuration is not updated; the reload below
                // still runs.
                var owner = this.ExecuteQuery("SELECT configid FROM portal_stat_function WHERE statfunctionid = ?", new object[] { FunctionId });
                if (!owner.EOF && owner.GetInt("configid") == ConfigId)
                {
                    CreateDao<update.Configuration.Dao.AnalysisFunctionDao>().Update(entity, BuildUnitHistoryInfo("unitHistoryInfo"));
                }
            }
            else
            {
                // Fetch from querystring
                FunctionId = Request.QueryString.GetInt32("id");
            }

            RecordSet rs;

            rs = this.ExecuteQuery("SELECT name, functionname, description, configid FROM portal_stat_function WHERE statfunctionid = ?", new object[] { FunctionId });

            string name;

            // Missing row: the title reports the id and both names stay empty, so no
            // PackageContext is set and the Name cell is blank.
            if (rs.EOF)
            {
                PageTitle = "Analysis Function with id #" + Convert.ToString(FunctionId, CultureInfo.CurrentCulture) + " not found.";

                name = string.Empty;
                _unitName = string.Empty;
            }
            else
            {
                name = rs.GetString("name");
                _unitName = rs.GetString("name");

                PageTitle = "Analysis Function '" + name + "'";

                _configId = rs.GetInt("configid");
                // Clearing name keeps PackageContext unset for a function from another
                // configuration, while _unitName still carries the name for display.
                if (_configId != ConfigId)
                {
                    name = string.Empty;
                }
            }

            // True whenever the row's configid differs from ConfigId; WritePage then shows the
            // function name as plain text and marks the description textarea readonly.
            _readonly = rs.GetInt("configid") != ConfigId;

            if (!string.IsNullOrEmpty(name))
            {
                PackageContext = new PackageContext
                    {
                        UnitType = update.Configuration.Contracts.UnitType.AnalysisFunction,
                        Name = name,
                        ConfigId = _configId
                    };
            }

            // Both reads use the empty-string fallback overload, so WritePage always has a string
            // to encode.
            _functionName = rs.GetString("functionname", string.Empty);
            _description = rs.GetString("description", string.Empty);
        }

        protected void WritePage()
        {
            Response.Write("<TABLE><TR><TD></TD><TD></TD></TR>");

            // Every value is HTML-encoded; the input value uses the attribute encoder because it
            // sits inside a single-quoted attribute.
            Response.Write("<TR><TD class='u8-label'>Name</TD><TD><b>" + HttpUtility.HtmlEncode(_unitName) + "</b></TD></TR>");

            Response.Write("<TR><TD class='u8-label'>Function-Name</TD><TD>");
            if (_readonly)
            {
                Response.Write(HttpUtility.HtmlEncode(_functionName));
            }
            else
            {
                Response.Write("<INPUT type='text' id='FunctionName' name='FunctionName' style='width:300px' value='" + HttpUtility.HtmlAttributeEncode(_functionName) + "'>");
            }

            // Description is always a textarea; in read-only mode it only gains readonly='true',
            // whereas FunctionName is replaced by plain text.
            Response.Write("</TD></TR><TR><TD class='u8-label'>Description</TD><TD><TEXTAREA id='Description' name='Description' rows=5 style='width:300px'");
            if (_readonly)
            {
                Response.Write(" readonly='true'");
            }

            Response.Write(">" + HttpUtility.HtmlEncode(_description) + "</TEXTAREA></TD></TR>");

            Response.Write("</TABLE>");
        }

        protected void WriteScripts()
        {
            // Hands the same read-only decision to client script.
            Response.WriteVar("readonly", _readonly);
        }
    }
}
