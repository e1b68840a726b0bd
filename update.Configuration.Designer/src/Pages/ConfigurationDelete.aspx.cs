/*
 * Shows a confirmation page for deleting one configuration, and deletes it once that page is
 * posted back. OnLoad first reads the configuration's name, parent id, description and pda flag.
 * On a POST it deletes the configuration through ConfigurationInfoDao and stops there. On a GET it
 * also collects the direct sub-configurations and the parent's name. WriteHtml then uses that
 * saved state to render one of three screens: the "deleted" notice, the confirmation form, or a
 * "not found" message.
 */
using System;
using System.Collections.Generic;
using System.Web;

using update.Configuration.Dao;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;

namespace update.Configuration.Designer.Pages
{
    /// <summary>
    /// Page state is filled in OnLoad and only read by WriteHtml, so OnLoad must run first. A POST
    /// means the user has confirmed the deletion.
    /// </summary>
    public class ConfigurationDelete
        : DesignerPage
    {
        #region fields

        /// <summary>
        /// Maps each direct sub-configuration's configid to its name. It is filled only on a GET
        /// for an existing configuration, so on a POST it stays empty.
        /// </summary>
        private readonly Dictionary<int, string> _subConfigs = new Dictionary<int, string>();

        private int _configId;
        /// <summary>
        /// Stays null when no portal_config row matches the id. Every branch of WriteHtml tests
        /// this null to choose which screen to show.
        /// </summary>
        private object[] _configResult;
        private bool _post; // postback

        /// <summary>
        /// Stays null when there are no sub-configurations or no row matches the parent id.
        /// WriteHtml then says the sub-configurations would have no parent.
        /// </summary>
        private string _parentQueryName;

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // get configuration info
            this._configId = this.ConfigId;
            // Any POST is taken as the confirmed delete. The form submitted by the "Yes" button
            // posts back to this page.
            this._post = this.Request.ServerVariables["REQUEST_METHOD"] == "POST";

            var sql = "SELECT parentid, name, description, pda FROM portal_config WHERE configid = ?";
            // The row is read before any delete, so the configuration's name is still known
            // afterwards for the "was deleted" message.
            using (var rs = this.ExecuteQuery(sql, _configId))
            {
                if (!rs.EOF)
                {
                    this._configResult = new object[4]; // <name, parentid, description, pda>
                    this._configResult[0] = rs.GetString("name");
                    this._configResult[1] = rs.GetInt("parentid");
                    this._configResult[2] = rs.GetString("description");
                    this._configResult[3] = rs.GetBoolean("pda");
                }
            }

            // The delete runs for the id taken from the request even when no row was found. In
            // that case WriteHtml shows "not found" because _configResult is null.
            if (_post)
            {
                var dao = this.CreateDao<ConfigurationInfoDao>();
                dao.DeleteWithUnits(_configId);
                return;
            }

            if (_configResult != null)
            {
                sql = "SELECT name, configid FROM portal_config WHERE parentid = ?";
                using (var rs = this.ExecuteQuery(sql, new object[] { _configId }))
                {
                    // The parent's name is looked up only when sub-configurations exist, because
                    // only the sub-configuration warning shows it.
                    if (!rs.EOF)
                    {
                        while (!rs.EOF)
                        {
                            _subConfigs.Add(rs.GetInt("configid"), rs.GetString("name"));
                            rs.MoveNext();
                        }

                        sql = "SELECT name FROM portal_config WHERE configid = ?";
                        // Index 1 holds the parent id as an int, and that becomes the parameter of
                        // the name lookup.
                        using (
                            var rsParent = this.ExecuteQuery(sql, new object[] { _configResult[1] }))
                        {
                            _parentQueryName = !rsParent.EOF ? rsParent.GetString("name") : null;
                        }
                    }
                }
            }
        }

        protected void WriteHtml()
        {
            Response.Write("<input type='hidden' name='configurationid' id='configurationid' value='" + _configId + "' />");

            // The deleted notice needs both the POST and the row read before the delete. A POST
            // for an unknown id falls through to the "not found" branch.
            if (_post && _configResult != null)
            {
                // configuration was deleted
                Response.Write(
                    "<script>$w(\"main\").api.onConfigDelete(" + _configId + ");</script>");
                Response.Write("<table>" +
                               "<tr>" +
                               "<td>Configuration '" + HttpUtility.HtmlEncode(_configResult[0]) + "' was deleted.</td>" +
                               "</tr>" +
                               "</table>");

                Response.WriteButtonCell("Close", "ConfigPopupClose()", "btnClose");
            }
            else if (_configResult != null)
            {
                Response.Write("<table>" +
                               "<tr>" +
                               "<td><h1>Delete configuration '" + HttpUtility.HtmlEncode(_configResult[0]) + "'</h1></td>" +
                               "</tr>");
                Response.Write("<tr>" +
                               "<td><strong>All work done for this configuration would be lost!</strong></td>" +
                               "</tr>"
                               );

                // alert with sub configs
                if (_subConfigs != null && _subConfigs.Count > 0)
                {
                    // The whole sub-configuration block, with its spacer row, message, list and
                    // warning, appears only when at least one child row was found.
                    Response.Write("<tr>" +
                                   "<td><br /></td>" +
                                   "</tr>"
                                   );

                    // Two messages are possible here, depending on whether a parent name was found
                    // for the configuration being deleted.
                    if (_parentQueryName == null)
                    {
                        Response.Write("<tr>" +
                                       "<td>The following sub-configurations would not have a parent anymore:</td>" +
                                       "</tr>"
                                       );                        
                    }
                    else
                    {
                        Response.Write("<tr>" +
                                       "<td>The following sub-configurations would get configuration '" +
                                       HttpUtility.HtmlEncode(_parentQueryName) + "' as new parent:</td>" +
                                       "</tr>"
                                       );
                    }

                    Response.Write("<tr>" +
                                   "<td>&nbsp;&nbsp;");

                    
                    var subConfCount = 0;
                    // Writes the children on one line as "name (id)", with ", " before each one
                    // after the first. For example, {4:"A", 9:"B"} gives "A (4), B (9)".
                    foreach (var subConfigData in _subConfigs)
                    {
                        if (subConfCount > 0)
                            Response.Write(", ");

                        Response.Write(HttpUtility.HtmlEncode(subConfigData.Value) + " (" + subConfigData.Key + ")");
                        subConfCount++;
                    }

                    Response.Write(
                        "</td>" +
                        "</tr>");
                    Response.Write(
                        "<tr>" +
                        "<td><strong>As it cannot be guaranteed that the deletion of a configuration with sub-configurations works properly, it is recommended not to do that!</strong></td>" +
                        "</tr>"
                        );
                }

                Response.Write("<tr>" +
                               "<td><br /></td>" +
                               "</tr>");
                Response.Write("<tr>" +
                               "<td><h2>Sure to delete configuration '" + HttpUtility.HtmlEncode(_configResult[0]) + "' ?</h2></td>" +
                               "</tr>"
                               );

                Response.Write("</table>");

                // buttons "Yes... No"
                Response.Write("<table><tr><td>");
                // Submits the page's delete form. That POST makes OnLoad run the delete on the
                // next request.
                Response.WriteButtonCell("Yes - Delete Configuration", "frmDelete.submit()", "btnDo");
                Response.Write("</td><td style='width:100px'></td><td>");
                // The cancel flag lets the popup's caller tell a dismissed dialog apart from a
                // completed delete.
                Response.WriteButtonCell("No - Cancel", "ConfigPopupClose({ cancel: true })", "btnClose");
                Response.Write("</td></tr></table>");
            }
            else
            {
                // Reached when no row matched the id, on a GET or a POST alike.
                Response.Write("<table>" +
                               "<tr>" +
                               "<td><h3>Configuration was not found and cannot be deleted!</h3></td>" +
                               "</tr>" +
                               "</table>");

                Response.WriteButtonCell("Close", "ConfigPopupClose({ cancel: true })", "btnClose");
            }
        }
    }
}
