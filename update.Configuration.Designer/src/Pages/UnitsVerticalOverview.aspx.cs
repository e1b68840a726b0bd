/*
 * Shows, for one unit type, how each unit is spread over verticals in the listed configurations.
 * For each copy it counts linked texts by the vertical of their text group. It offers Delete, Move
 * to base and MoveTexts checkboxes for copies owned by the current configuration. OnLoad picks the
 * active unit type and, on GET, the mode. WriteHtml renders the unit-type tabs and then either
 * executes the operations from the query string through VerticalsManager and reports their status,
 * or builds the overview. In the overview, rows are grouped per unit name and configuration into
 * slots indexed by vertical id. GetTextInfo fills each slot's counts and WriteItem renders the
 * group.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using update.Configuration.Contracts;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;

namespace update.Configuration.Designer.Pages
{
    public class UnitsVerticalOverview : DesignerPage
    {
        /// <summary>
        /// Set only on a GET; the value "Do" makes WriteHtml execute operations instead of showing
        /// the overview.
        /// </summary>
        private string _mode;
        /// <summary>
        /// Null when VerticalsManager has no info for the active type; the overview then stops
        /// after the tabs.
        /// </summary>
        private VerticalsManagerUnitInfo _activeUnitInfo;

        /// <summary>
        /// Gets or sets ActiveUnitType.
        /// </summary>
        protected UnitType ActiveUnitType { get; private set; }

        /// <inheritdoc />
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Params covers both the query string and the form, so Active can arrive either way.
            var tmp = Request.Params.GetString("Active");
            if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
            {
                // A POST must carry Active; Enum.Parse throws on a missing value or an unknown
                // name.
                ActiveUnitType = (UnitType) Enum.Parse(typeof(UnitType), tmp);
            }
            else
            {
                // A GET without Active falls back to UnitType.Config.
                ActiveUnitType = string.IsNullOrEmpty(tmp) ? UnitType.Config : (UnitType) Enum.Parse(typeof(UnitType), tmp);
                _mode = Request.QueryString.GetString("mode", string.Empty);
            }

            _activeUnitInfo = VerticalsManager.GetUnitInfo(ActiveUnitType);
            if (_activeUnitInfo != null)
            {
                PageTitle = "Configure Verticals for " + _activeUnitInfo.Text;
            }
            else
            {
                PageTitle = "Configure Verticals";
            }
        }

        /// <summary>
        /// Write html code.
        /// </summary>
        protected void WriteHtml()
        {
            string configInClause = GetConfigInClause();
            Response.Write("<ul class='unitinfos'>");
            // The active type is shown as plain text; every other type gets a link that calls show
            // with its type name.
            foreach (VerticalsManagerUnitInfo verticalsManagerUnitInfo in VerticalsManager.UnitInfos)
            {
                if (verticalsManagerUnitInfo.UnitType != ActiveUnitType)
                {
                    Response.Write("<li><a href='javascript:void(0);' onclick='javascript:show(\"" + verticalsManagerUnitInfo.UnitType + "\")'>" + verticalsManagerUnitInfo.Text + "</a></li>");
                }
                else
                {
                    Response.Write("<li class='active'>" + verticalsManagerUnitInfo.Text + "</li>");
                }
            }
            Response.Write("</ul>");

            if (_mode == "Do")
            {
                Response.Write("<table class='u8-designer-table'><tr class='u8-designer-headline'><td>Type</td><td>Operation</td><td>ID</td><td>Status</td></tr>");
                // Entries are separated by ';', each in the form "Type,Operation,Id", for example
                // "Config,Del,12". The parts match those in the checkbox ids that WriteItem
                // builds.
                var tmp = Request.QueryString.GetString("Operations");
                if (!string.IsNullOrEmpty(tmp))
                {
                    var operations = tmp.Split(';');
                    // One manager carries the base textgroup and text mode for every entry; the
                    // text modes 0, 1 and 2 match the radio options written at the end of the
                    // overview.
                    var manager = new VerticalsManager {ConfigId = ConfigId, ActiveUnitType = ActiveUnitType, BaseTextGroupName = Request.QueryString.GetString("basetextgroup"), TextMode = Request.QueryString.GetInt32("textmode")};
                    foreach (var op in operations)
                    {
                        var split = op.Split(',');
                        // An entry with fewer than three parts, an unknown type or a non-numeric
                        // id throws and stops the remaining operations.
                        var unitType = (UnitType) Enum.Parse(typeof(UnitType), split[0]);
                        var operation = split[1];
                        var unitId = Convert.ToInt32(split[2], CultureInfo.CurrentCulture);
                        // Operations run in the order given, and each status is echoed
                        // HTML-encoded next to its input parts.
                        var status = manager.Execute(Connection, operation, unitType, unitId);
                        Response.Write("<tr><td>" + HttpUtility.HtmlEncode(split[0]) + "</td><td>" + HttpUtility.HtmlEncode(split[1]) + "</td><td>" + HttpUtility.HtmlEncode(split[2]) + "</td><td>" + HttpUtility.HtmlEncode(status) + "</td></tr>");
                    }
                }
                Response.Write("<tr><td colspan='4'>");
                Response.WriteButton("OK", "show (\"" + ActiveUnitType + "\");", "btnApply");
                Response.Write("</td></tr></table>");
                // Do mode shows only the result table; the OK button returns to the overview for
                // the same type.
                return;
            }

            if (_activeUnitInfo == null)
            {
                return;
            }
            var unitInfo = _activeUnitInfo;
            // Sorting by name, then configid descending, then verticalid descending keeps all
            // vertical copies of one unit in one configuration on adjacent rows, which the
            // grouping below relies on.
            var cmdText = "SELECT " + unitInfo.Table + "." + unitInfo.IdColumn + " As Id, " + unitInfo.Table + "." +
                          unitInfo.NameColumn + " As Name, portal_vertical.verticalid, portal_config.configid, portal_config.name As ConfigName, portal_vertical.verticalname As VerticalName" + " FROM " + unitInfo.Table + " , portal_config, portal_vertical WHERE " + unitInfo.Table +
                          ".configid = portal_config.configid AND " + unitInfo.Table + ".verticalid = portal_vertical.verticalid AND portal_config.configid IN " + configInClause +
                          " ORDER BY " + unitInfo.Table + "." + unitInfo.NameColumn + ", portal_config.configid DESC, portal_vertical.verticalid DESC";

            // Not wrapped in using; it is disposed after the loop.
            var recordSet = this.ExecuteQuery(cmdText, null);
            Response.Write("<table class='u8-designer-table unit-overview'><tr class='u8-designer-headline'><td>Name</td><td align='right'>id</td><td>Verticals</td><td style='width:5px'></td><td title='Vertical Base'>BT</td><td title='Current Vertical'>VT</td><td title='Other Vertical(s)'>OT</td><td style='width:5px'></td><td>ACTION</td><td style='width:5px'></td><td>Configuration</td></tr>");

            var lastConfigId = -1;
            var lastName = string.Empty;
            VerticalData[] verticalData = null;
            while (!recordSet.EOF)
            {
                var id = recordSet.GetInt("id");
                var verticalId = recordSet.GetInt("verticalid");
                var configId = recordSet.GetInt("configid");
                var name = recordSet.GetString("Name");
                // A new group starts whenever the name or the configuration changes; the
                // non-short-circuit operator evaluates both comparisons, which has no side effects
                // here.
                if ((name != lastName) | (configId != lastConfigId))
                {
                    // lastConfigId is -1 only before the first row, so no empty group is written.
                    if (lastConfigId >= 0)
                    {
                        WriteItem(verticalData);
                    }
                    // One slot per vertical id, with slot 0 as the base vertical; a verticalid
                    // outside 0 to 4 throws when stored below.
                    verticalData = new VerticalData[5];
                    lastName = name;
                    lastConfigId = configId;
                }
                var item = new VerticalData
                {
                    Id = id,
                    Name = name,
                    VerticalId = verticalId,
                    ConfigId = configId,
                    VerticalName = recordSet.GetString("VerticalName"),
                    ConfigName = recordSet.GetString("ConfigName")
                };
                // Runs one query per text definition for every row, filling the BT, VT and OT
                // counts.
                GetTextInfo(item);
                if (verticalData != null)
                {
                    verticalData[verticalId] = item;
                }
                recordSet.MoveNext();
            }
            recordSet.Dispose();
            // Writes the last group, which no later row would flush.
            if (lastConfigId >= 0)
            {
                WriteItem(verticalData);
            }
            Response.Write("</table>");

            Response.Write("<br />");
            Response.Write("<table class='u8-designer-headline'><tr><td>Base Textgroup:</td><td><select id='basetextgroup' name='basetextgroup'>");
            WriteBaseTextgroupOptions();
            Response.Write("</select></td></tr>");
            Response.Write("<tr><td colspan='2'><input type='radio' id='textmode0' name='textmode' value='0'>Move Texts to Base Textgroup</td></tr>");
            Response.Write("<tr><td colspan='2'><input type='radio' id='textmode1' name='textmode' value='1'>Copy Default Texts to Base Textgroup</td></tr>");
            Response.Write("<tr><td colspan='2'><input type='radio' id='textmode2' name='textmode' value='2' checked>Copy Default Texts and Language Texts to Base Textgroup</td></tr>");
            Response.Write("<tr><td colspan='2'>");
            Response.WriteButton("Apply Changes", "return applyChanges()", "btnApply");
            Response.Write("</td></tr></table>");
        }

        private void WriteBaseTextgroupOptions()
        {
            var baseTextGroupNameExits = false;
            // Lists the current configuration's textgroups in the base vertical (0), preselecting
            // net_core_texts when it exists.
            using (RecordSet recordSet = this.ExecuteQuery("SELECT name, textgroupid FROM portal_textgroup WHERE configid=? AND verticalid=0 ORDER BY name", ConfigId))
            {
                while (!recordSet.EOF)
                {
                    var name = recordSet.GetString("name");
                    Response.Write("<option value='" + HttpUtility.HtmlEncode(name) + "'");
                    if (name == "net_core_texts")
                    {
                        Response.Write(" selected");
                        baseTextGroupNameExits = true;
                    }
                    Response.Write(">" + HttpUtility.HtmlEncode(name) + "</option>");
                    recordSet.MoveNext();
                }
            }
            if (!baseTextGroupNameExits)
            {
                // When net_core_texts is missing it is still offered and preselected, labelled as
                // one that would be created.
                Response.Write(@"<option value='net_core_texts' selected>net_core_texts (would be created)</option>");
            }
        }

        /// <summary>
        /// Renders one group. A slot's index equals its vertical id, so index 0 is the base
        /// vertical.
        /// </summary>
        private void WriteItem(IList<VerticalData> verticalData)
        {
            // The first pass counts filled slots for the rowspan and finds the lowest filled
            // vertical. For example, slots 0 and 3 filled give a count of 2 and a first id of 0,
            // so the name and configuration cells span both rows from the row for vertical 0.
            var verticalCount = 0;
            var firstVertivalId = -1;
            foreach (var verticalD in verticalData)
            {
                if (verticalD != null)
                {
                    if (firstVertivalId == -1)
                    {
                        firstVertivalId = verticalD.VerticalId;
                    }
                    verticalCount++;
                }
            }

            var unitInfo = _activeUnitInfo;
            var index = 0;
            foreach (var unitData in verticalData)
            {
                if (unitData != null)
                {
                    if (index == firstVertivalId)
                    {
                        Response.Write("<tr><td rowspan='" + verticalCount + "'>" + HttpUtility.HtmlEncode(unitData.Name) + "</td>");
                    }
                    else
                    {
                        Response.Write("<tr>");
                    }
                    var idText = Convert.ToString(unitData.Id, CultureInfo.CurrentCulture);
                    Response.Write("<td align='right'>" + idText + "</td>");
                    // A base copy is marked as a warning when other vertical copies exist and as
                    // ok when it is alone; non-base copies get no mark.
                    if (index != 0)
                    {
                        Response.Write("<td align='center'>" + HttpUtility.HtmlEncode(unitData.VerticalName) + "</td>");
                    }
                    else if (verticalCount > 1)
                    {
                        Response.Write("<td align='center' class='unit-warning'>" + HttpUtility.HtmlEncode(unitData.VerticalName) + "</td>");
                    }
                    else
                    {
                        Response.Write("<td align='center' class='unit-ok'>" + HttpUtility.HtmlEncode(unitData.VerticalName) + "</td>");
                    }
                    Response.Write("<td></td>");
                    Response.Write("<td align='center'");
                    if (unitData.InBaseVertical > 0)
                    {
                        Response.Write(" class='unit-ok'");
                    }
                    Response.Write(">" + unitData.InBaseVertical + "</td>");
                    // The VT column is left empty on the base row, because texts in the base
                    // vertical are already counted under BT.
                    if (index > 0)
                    {
                        Response.Write("<td align='center'");
                        if (unitData.InCurrentVertical > 0)
                        {
                            Response.Write(" class='unit-warning'");
                        }
                        Response.Write(">" + unitData.InCurrentVertical + "</td>");
                    }
                    else
                    {
                        Response.Write("<td></td>");
                    }
                    Response.Write("<td align='center'");
                    if (unitData.InOtherVertical > 0)
                    {
                        Response.Write(" class='unit-error'");
                    }
                    Response.Write(">" + Convert.ToString(unitData.InOtherVertical, CultureInfo.CurrentCulture) + "</td>");
                    Response.Write("<td></td><td>");
                    // Actions are offered only for copies owned by the current configuration;
                    // inherited copies show counts only.
                    if (ConfigId == unitData.ConfigId)
                    {
                        string checkboxId;
                        // When a base copy exists, other vertical copies can be deleted; when none
                        // exists, they can be moved to base instead. The base row itself never
                        // gets either action.
                        var item = verticalData[0];
                        if (index > 0 && item != null)
                        {
                            // Ids follow the pattern Type_Operation_Id, for example
                            // "Config_Del_12", matching the entry format that Do mode parses.
                            checkboxId = unitInfo.UnitType + "_Del_" + idText;
                            Response.Write("<input type='checkbox' id='" + checkboxId + "' name='" + checkboxId + "' onclick='checkclicked(this, \"" + unitInfo.UnitType + "\", \"Del\", " + idText + ");' />Delete");
                        }
                        else if (index > 0)
                        {
                            checkboxId = unitInfo.UnitType + "_Move_" + idText;
                            Response.Write("<input type='checkbox' id='" + checkboxId + "' name='" + checkboxId + "' onclick='checkclicked(this, \"" + unitInfo.UnitType + "\", \"Move\", " + idText + ");' />Move2Base");
                        }
                        // MoveTexts is offered only when some texts sit outside the base vertical.
                        if (unitData.InCurrentVertical > 0 || unitData.InOtherVertical > 0)
                        {
                            checkboxId = unitInfo.UnitType + "_MoveTexts_" + idText;
                            Response.Write("<input type='checkbox' id='" + checkboxId + "' name='" + checkboxId + "' onclick='checkclicked(this, \"" + unitInfo.UnitType + "\", \"MoveTexts\", " + idText + ");' />MoveTexts2Base");
                        }
                    }
                    Response.Write("</td><td></td>");
                    if (index == firstVertivalId)
                    {
                        Response.Write("<td rowspan='" + verticalCount + "'>" + HttpUtility.HtmlEncode(unitData.ConfigName) + "</td>");
                    }
                    Response.Write("</tr>");
                }
                index++;
            }

            // The separator spans all 11 header columns between groups.
            Response.Write("<tr class='separator'><td colspan='11'></td></tr>");
        }

        /// <summary>
        /// Counts a unit copy's text references across every text definition of the active unit
        /// type, bucketed by the vertical of each text's group. For a copy in vertical 2 with texts
        /// in groups of verticals 0, 2 and 3, the counts come out as 1, 1 and 1. When Texts is null
        /// the counts keep their default of 0.
        /// </summary>
        private void GetTextInfo(VerticalData vd)
        {
            var texts = _activeUnitInfo.Texts;
            if (texts == null)
            {
                return;
            }
            var unitInfo = _activeUnitInfo;
            vd.InBaseVertical = 0;
            vd.InCurrentVertical = 0;
            vd.InOtherVertical = 0;
            foreach (var text in texts)
            {
                // Rows with a null text id are left out, so only actual text references are
                // counted.
                var cmdText = "SELECT " + text.Table + "." + text.TextGroupIdColumn + " As textgroupid, " + text.Table + "." + text.TextIdColumn + " As textid, portal_textgroup.verticalid FROM " + text.Table + ", portal_textgroup WHERE portal_textgroup.textgroupid = " + text.Table + "." + text.TextGroupIdColumn + " AND NOT " + text.Table + "." +
                              text.TextIdColumn + " IS Null AND " + text.Table + "." + unitInfo.IdColumn + " = ?";
                using (var recordSet = this.ExecuteQuery(cmdText, vd.Id))
                {
                    while (!recordSet.EOF)
                    {
                        var verticalId = recordSet.GetInt("verticalid");
                        if (verticalId == 0)
                        {
                            vd.InBaseVertical += 1;
                        }
                        else if (verticalId == vd.VerticalId)
                        {
                            vd.InCurrentVertical += 1;
                        }
                        else
                        {
                            vd.InOtherVertical += 1;
                        }
                        recordSet.MoveNext();
                    }
                }
            }
        }

        /// <summary>
        /// One unit copy in one vertical of one configuration, together with the text counts that
        /// GetTextInfo fills in and WriteItem displays.
        /// </summary>
        private class VerticalData
        {
            /// <summary>
            /// Gets or sets Id.
            /// </summary>
            public int Id { get; set; }

            /// <summary>
            /// Gets or sets Name.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Gets or sets VerticalId.
            /// </summary>
            public int VerticalId { get; set; }

            /// <summary>
            /// Gets or sets ConfigId.
            /// </summary>
            public int ConfigId { get; set; }

            /// <summary>
            /// Gets or sets VerticalName.
            /// </summary>
            public string VerticalName { get; set; }

            /// <summary>
            /// Gets or sets ConfigName.
            /// </summary>
            public string ConfigName { get; set; }

            /// <summary>
            /// Gets or sets InBaseVertical.
            /// </summary>
            public int InBaseVertical { get; set; }

            /// <summary>
            /// Gets or sets InCurrentVertical.
            /// </summary>
            public int InCurrentVertical { get; set; }

            /// <summary>
            /// Gets or sets InOtherVertical.
            /// </summary>
            public int InOtherVertical { get; set; }
        }
    }
}
