/*
 * Renders a page that checks a configuration uploaded into the TMP_ tables against a configuration
 * in the designer database, and lists the problems it finds as an HTML table. OnLoad fixes the
 * page state: on a POST it takes the selected config id, the ticked checks and the sort order from
 * the form; otherwise it ticks every check and, inside the designer, preselects the current
 * config. WriteHtml writes the heading, the config selector and the check options, then on a POST
 * runs each enabled check over every unit type that has a table. Each check is a lazy iterator of
 * Issue rows read from SQL queries, which WriteIssues streams into table rows while counting them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Web;
using update.Configuration.Designer;
using update.Configuration.Designer.Data;
using update.Lib.Extensions;

namespace update.Configuration.Designer.Pages {

    public partial class ConsistencyChecker : DesignerPage {

        /// <summary>
        /// Pairs the id used as both the checkbox id and the posted form field name with the label
        /// shown next to the checkbox.
        /// </summary>
        class ConsistencyCheck {
            public ConsistencyCheck(string id, string label) { Id = id; Label = label; }
            public string Id { get; private set; }
            public string Label { get; private set; }
        }
        /// <summary>
        /// The order here sets the checkbox order and the run order when sorting by check type;
        /// each id must match a case in CheckUnit to produce issues.
        /// </summary>
        static readonly ConsistencyCheck[] _checks = new ConsistencyCheck[]{
            new ConsistencyCheck("chkTextRefs","Text References"),
            new ConsistencyCheck("chkParentRefs","Parent References"),
            new ConsistencyCheck("chkCase","Case Sensitivity"),
            new ConsistencyCheck("chkEmptyNames","Empty Names"),
            new ConsistencyCheck("chkTrailingBlanks","Trailing Blanks"),
        };
        /// <summary>
        /// One result row. Name and Info may stay null: empty-name issues carry neither, and case
        /// duplicates carry no Info.
        /// </summary>
        class Issue {
            public string Check { get; set; }
            public string UnitType { get; set; }
            public int Id { get; set; }
            public string Name { get; set; }
            public string Info { get; set; }
        }

        int _configId;
        ISet<string> _enabledChecks;
        /// <summary>
        /// 1 groups results by unit type, and any other value groups them by check type.
        /// </summary>
        int _sortUnit;
        bool _execute;
        /// <summary>
        /// Set in OnLoad from PageCount; it picks the heading and whether the current ConfigId is
        /// preselected on first load.
        /// </summary>
        bool _runsInDesigner;

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            _runsInDesigner = PageCount >= 0;
            // Only a POST, which the Start button produces, makes WriteHtml run the checks.
            _execute = Request.ServerVariables["REQUEST_METHOD"] == "POST";
            if (_execute) {
                NameValueCollection form = Request.Form;
                _configId = form.GetInt32("selConfigId");
                // A check is enabled only when its field was posted as "1"; unticked checkboxes
                // are not sent by the browser, so they drop out of the set.
                _enabledChecks = _checks.Select(c => c.Id).Where(id => form.GetString(id) == "1").ToSet();
                _sortUnit = form.GetString("sortUnit") == "1" ? 1 : 0;
            } else {
                // Outside the designer, -1 means no config was chosen, which makes the selector
                // fall back to matching by name.
                _configId = _runsInDesigner ? ConfigId : -1;
                _enabledChecks = _checks.Select(c => c.Id).ToSet();
                _sortUnit = 0;
            }
        }

        protected void WriteHtml() {
            Response.Write("<h1>");
            Response.Write(_runsInDesigner ? "Consistency Check of CRM.bulkloader Upload" : "Designer: Import-Configuration Consistency Check");
            Response.Write("</h1>");

            // runcheck only decides whether the check options and the Start button are drawn;
            // whether results are produced depends on _execute alone.
            bool runcheck = true;
            using (RecordSet rs = this.ExecuteQuery("SELECT configid, name FROM tmp_portal_config")) {
                // Exactly one row in tmp_portal_config is required. Zero rows and more than one
                // row each print their own message and hide the options.
                if (rs.RecordCount <= 0) {
                    Response.Write("<p>No configuration was found in the temporary upload tables. Use CRM.bulkloader with option 'Do not import data (only fill TMP tables)' to upload a configuration into the temporary upload tables.</p>");
                    runcheck = false;
                } else if (rs.RecordCount != 1) {
                    Response.Write("<p>The consistency check cannot be performed because there is more than 1 one configuration \r\nin table TMP_PORTAL_CONFIG.</p>");
                    runcheck = false;
                } else {
                    string importConfigName = rs.GetString("name");
                    Response.Write("<p>Import configuration <strong>" + HttpUtility.HtmlEncode(importConfigName) + "</strong></p>");

                    using (RecordSet rsConfig = this.ExecuteQuery("SELECT configid, name FROM portal_config ORDER BY configid")) {
                        // EOF right after the query means the designer database holds no
                        // configuration at all.
                        if (rsConfig.EOF) {
                            Response.Write("<p>Your designer database contains no configuration to check against!</p>");
                            runcheck = false;
                        } else {
                            Response.Write("<p><label class='u8-label'>Check this configuration</label><select id='selConfigId' name='selConfigId'>");
                            while (!rsConfig.EOF) {
                                var checkConfigId = rsConfig.GetInt("configid");
                                var checkConfigName = rsConfig.GetString("name");
                                Response.Write("<option value='" + checkConfigId + "'");
                                // || binds looser than &, so an option is selected when its id
                                // equals _configId, or when no config is chosen and its name
                                // matches the upload. Example: with _configId -1, upload "Base"
                                // and designer configs (1,"Base") and (2,"Other"), option 1 is
                                // selected.
                                if (checkConfigId == _configId || _configId < 0 & checkConfigName == importConfigName) {
                                    Response.Write(" selected");
                                }
                                Response.Write(">" + HttpUtility.HtmlEncode(checkConfigName) + " (" + checkConfigId + ")</option>");
                                rsConfig.MoveNext();
                            }
                            Response.Write("</select></p>");
                        }
                    }
                }
            }

            if (runcheck) {
                Response.Write("<p>");
                // isFirst puts a <br/> between checkboxes but not before the first one.
                bool isFirst = true;
                foreach(ConsistencyCheck check in _checks) {
                    if (isFirst) {
                        isFirst = false;
                    } else {
                        Response.Write("<br/>");
                    }
                    Response.Write("<input type='checkbox' value='1' id='" + check.Id + "' name='" + check.Id + "'");
                    if (_enabledChecks.Contains(check.Id)) {
                        Response.Write(" checked");
                    }
                    Response.Write("><label class='u8-label after'>" + HttpUtility.HtmlEncode(check.Label) + "</label>");
                }
                Response.Write("</p>");

                Response.Write("<p><label class='u8-label'>Sort</label>");
                // The "Check Type" option is selected for any _sortUnit other than 1, which keeps
                // the posted value and the shown choice in line.
                Response.Write("<select id='sortUnit' name='sortUnit'><option value='0'"); if (_sortUnit != 1) { Response.Write(" selected"); } Response.Write(">Check Type</option><option value='1'"); if (_sortUnit == 1) { Response.Write(" selected"); } Response.Write(">Unit type</option></select></p>");

                // Submitting form1 posts the checkboxes, selConfigId and sortUnit, which OnLoad
                // reads on the next request.
                Response.Write("<p>"); Response.WriteButton("Start", "form1.submit()", "btnRun"); Response.Write("</p>");

            }

            if (_execute) {
                Response.Write("<table class='u8-designer-table alternate'>");
                Response.Write("<tr class='u8-designer-headline'><th>Check Type</th><th>Unit Type</th><th>Id</th><th>Name</th><th>Info</th></tr>");
                // Keeps the order of _checks and drops the checks that are not enabled.
                var checks = _checks.Where(c => _enabledChecks.Contains(c.Id)).ToList();
                int issueCount = 0;
                // Both branches run the same check and unit pairs; only the row order differs.
                // Example: with checks A and B and units U1 and U2, sorting by unit gives U1A,
                // U1B, U2A, U2B, while sorting by check gives U1A, U2A, U1B, U2B.
                if (_sortUnit == 1) {
                    foreach (var unit in Units.UnitTypes.Where(Filter)) {
                        foreach (var check in checks) {
                            // CheckUnit returns a lazy sequence, so its queries run only while
                            // WriteIssues enumerates it.
                            issueCount += WriteIssues(CheckUnit(check, unit));
                        }
                    }
                } else {
                    foreach (var check in checks) {
                        foreach (var unit in Units.UnitTypes.Where(Filter)) {
                            issueCount += WriteIssues(CheckUnit(check, unit));
                        }
                    }
                }
                Response.Write("</table>");
                Response.Write("<p><em>" + issueCount);
                // Only a count of exactly 1 takes the singular.
                Response.Write(issueCount == 1 ? " issue" : " issues");
                Response.Write("</em> found.</p>");
            }
        }
        /// <summary>
        /// Enumerating the issues here is what executes each check's queries; the return value is
        /// the number of rows written, added to the page total.
        /// </summary>
        int WriteIssues(IEnumerable<Issue> issues) {
            int result = 0;
            foreach(var issue in issues) {
                WriteIssue(issue);
                ++result;
            }
            return result;
        }
        void WriteIssue(Issue issue) {
            Response.Write("<tr><td>"); Response.Write(HttpUtility.HtmlEncode(issue.Check)); 
            Response.Write("</td><td>"); Response.Write(HttpUtility.HtmlEncode(issue.UnitType));
            // Id is an int and is written as is; the text columns go through HtmlEncode.
            Response.Write("</td><td>"); Response.Write(issue.Id);
            Response.Write("</td><td>"); Response.Write(HttpUtility.HtmlEncode(issue.Name));
            Response.Write("</td><td>"); Response.Write(HttpUtility.HtmlEncode(issue.Info));
            Response.Write("</td></tr>");
        }

        /// <summary>
        /// Unit types without a table name have no TMP_ table to query, so every check skips them.
        /// </summary>
        static bool Filter(UnitInfo unit) {
            return !String.IsNullOrEmpty(unit.Table); // only table units
        }
        /// <summary>
        /// For each text reference of the unit, builds a query joining the unit's table, the table
        /// holding the text group and text number columns (the unit's own table when none is named)
        /// and TMP_PORTAL_TEXTGROUPLIST. It returns rows whose text number is set but has no entry
        /// in the uploaded text group entries, nor in the designer database under the same text
        /// group name, config name and vertical.
        /// </summary>
        IEnumerable<Issue> CheckTextRefs(UnitInfo unit) {
            var textRefs = unit.TextRefs;
            if (textRefs != null) {
                bool hasName = ! String.IsNullOrEmpty(unit.NameCol);
                foreach(var textRef in textRefs) {
                    var reftable = textRef.Table;
                    if (String.IsNullOrEmpty(reftable)) reftable = unit.Table;
                    // The columns are aliased Id, TextgroupId, Nr and, below, Name, so the reading
                    // loop can use fixed names for every unit.
                    string sql = String.Format(CultureInfo.InvariantCulture, "SELECT TMP_{0}.{1} As Id, TMP_{2}.{3} As TextgroupId, TMP_{2}.{4} As Nr, TMP_PORTAL_TEXTGROUPLIST.ConfigName, TMP_PORTAL_TEXTGROUPLIST.textgroupname ", unit.Table, unit.IdCol, reftable, textRef.TextGroupId, textRef.TextId);
                    if (hasName) sql = String.Format(CultureInfo.InvariantCulture, "{0}, TMP_{1}.{2} As Name ", sql, unit.Table, unit.NameCol);
                    sql += " FROM TMP_" + unit.Table;
                    if (reftable != unit.Table) sql += ", TMP_" + reftable;
                    sql += ", TMP_PORTAL_TEXTGROUPLIST ";
                    // Link holds column and table pairs. Each pair adds the condition previous
                    // table.column = pair table.column, where the previous table is reftable for
                    // the first pair and the prior pair's table after that. Example: links
                    // {"a","X","b","Y"} with reftable R give "TMP_R.a = TMP_X.a AND TMP_X.b =
                    // TMP_Y.b AND ".
                    var links = textRef.Link;
                    if (links != null && links.Length > 0) {
                        for (int i = 0; i < links.Length; i += 2) {
                            // The unit's table is already in the FROM list, so it is not added a
                            // second time.
                            if (links[i + 1] != unit.Table)
                                sql += ", TMP_" + links[i + 1];
                        }
                        sql += " WHERE ";
                        for (int i = 0; i < links.Length; i += 2) {
                            sql = String.Format(CultureInfo.InvariantCulture, "{0}TMP_{1}.{2}", sql, i == 0 ? reftable : links[i - 1], links[i]);
                            // Every condition ends in AND so that the fixed conditions appended
                            // after the loop can follow directly.
                            sql = String.Format(CultureInfo.InvariantCulture, "{0} = TMP_{1}.{2} AND ", sql, links[i + 1], links[i]);
                        }
                    } else {
                        sql += " WHERE ";
                        // Without links, a separate reference table is joined to the unit's table
                        // on the unit's id column.
                        if (reftable != unit.Table)
                            sql = String.Format(CultureInfo.InvariantCulture, "{0}TMP_{1}.{2} = TMP_{3}.{2} AND ", sql, reftable, unit.IdCol, unit.Table);
                    }
                    // Rows whose text number is NULL hold no reference and are left out.
                    sql += " TMP_" + reftable + "." + textRef.TextGroupId + " = TMP_PORTAL_TEXTGROUPLIST.textgroupid AND NOT TMP_" + reftable + "." + textRef.TextId + " IS NULL AND ";
                    sql += " NOT EXISTS (SELECT * FROM TMP_PORTAL_TEXTGROUP_ENTRY WHERE TMP_PORTAL_TEXTGROUP_ENTRY.textgroupid = TMP_" + reftable + "." + textRef.TextGroupId + " AND TMP_PORTAL_TEXTGROUP_ENTRY.nr = TMP_" + reftable + "." + textRef.TextId + ")";
                    // A reference is reported only when both lookups fail: the text is neither in
                    // the upload nor in the designer database.
                    sql += " AND NOT EXISTS (SELECT * FROM PORTAL_TEXTGROUP_ENTRY, PORTAL_TEXTGROUP, PORTAL_CONFIG WHERE PORTAL_TEXTGROUP.textgroupid = PORTAL_TEXTGROUP_ENTRY.textgroupid AND PORTAL_TEXTGROUP.name = TMP_PORTAL_TEXTGROUPLIST.textgroupname AND PORTAL_TEXTGROUP.configid = PORTAL_CONFIG.configid AND PORTAL_CONFIG.name = TMP_PORTAL_TEXTGROUPLIST.ConfigName AND TMP_PORTAL_TEXTGROUPLIST.verticalid = PORTAL_TEXTGROUP.verticalid AND TMP_PORTAL_TEXTGROUPLIST.textgroupid = TMP_" + reftable + "." + textRef.TextGroupId + " AND PORTAL_TEXTGROUP_ENTRY.nr = TMP_" + reftable + "." + textRef.TextId + ")";
                    using (var rs = this.ExecuteQuery(sql)) {
                        while(!rs.EOF){
                            var issue = new Issue();
                            issue.Check = "Text Reference";
                            // A label on the text reference takes precedence over the unit's
                            // label.
                            issue.UnitType = !String.IsNullOrEmpty(textRef.Label) ? textRef.Label : unit.Label;
                            issue.Id = rs.GetInt("Id");
                            issue.Name = hasName ? rs.GetString("Name") : null;
                            // Info reads group name, number and config, e.g. "Labels.5 in Base".
                            issue.Info = rs.GetString("textgroupname") + "." + rs.GetInt("nr") + " in " + rs.GetString("ConfigName");
                            yield return issue;
                            rs.MoveNext();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reports uploaded child rows whose parent group belongs to a configuration other than the
        /// one selected and cannot be found by name and vertical in the designer database. Unit
        /// types other than FieldControl, Header and TextGroup give no issues.
        /// </summary>
        IEnumerable<Issue> CheckParentRefs(UnitInfo unit) {
            // rs is assigned in each handled case; the default case leaves the iterator before rs
            // is used.
            RecordSet rs;
            switch(unit.UnitType) {
            case Contracts.UnitType.FieldControl:
                // The ? parameter is bound to _configId, so groups belonging by name to the
                // selected configuration are excluded.
                rs = this.ExecuteQuery("SELECT fieldconfigid As Id, tmp_portal_fieldgrouplist.name As Name, tmp_portal_control.name As SubName, tmp_portal_fieldgrouplist.ConfigName FROM tmp_portal_fieldgroup_control, tmp_portal_fieldgrouplist, tmp_portal_control WHERE tmp_portal_fieldgroup_control.controlid = tmp_portal_control.controlid " 
                    + " AND tmp_portal_fieldgroup_control.groupid = tmp_portal_fieldgrouplist.groupid AND tmp_portal_fieldgrouplist.configname NOT IN (SELECT name FROM portal_config WHERE configid = ?)"
                    + " AND NOT EXISTS (SELECT groupid FROM PORTAL_FIELDGROUP, PORTAL_CONFIG WHERE PORTAL_FIELDGROUP.configid = PORTAL_CONFIG.configid AND PORTAL_CONFIG.name = TMP_PORTAL_FIELDGROUPLIST.ConfigName AND PORTAL_FIELDGROUP.verticalid = TMP_PORTAL_FIELDGROUPLIST.verticalid AND PORTAL_FIELDGROUP.name = TMP_PORTAL_FIELDGROUPLIST.name)",_configId);
                break;
            case Contracts.UnitType.Header:
                rs = this.ExecuteQuery("SELECT headerid As Id, tmp_portal_headergrouplist.headergroupname As Name, portal_headertype.headertypename As SubName, tmp_portal_headergrouplist.ConfigName FROM tmp_portal_header, portal_headertype, tmp_portal_headergrouplist"
                    + " WHERE tmp_portal_header.headergroupid = tmp_portal_headergrouplist.headergroupid AND NOT tmp_portal_header.headertypeid IS NULL AND tmp_portal_header.headertypeid = portal_headertype.headertypeid AND tmp_portal_headergrouplist.configname NOT IN (SELECT name FROM portal_config WHERE configid = ?)"
                    + " AND NOT EXISTS (SELECT headergroupid FROM PORTAL_HEADERGROUP, PORTAL_CONFIG WHERE PORTAL_HEADERGROUP.configid = PORTAL_CONFIG.configid AND PORTAL_CONFIG.name = TMP_PORTAL_HEADERGROUPLIST.ConfigName AND PORTAL_HEADERGROUP.verticalid = TMP_PORTAL_HEADERGROUPLIST.verticalid AND PORTAL_HEADERGROUP.name = TMP_PORTAL_HEADERGROUPLIST.headergroupname)",_configId);
                break;
            case Contracts.UnitType.TextGroup:
                rs = this.ExecuteQuery("SELECT tmp_portal_text.textid As Id, tmp_portal_textgrouplist.textgroupname As Name, tmp_portal_textgroup_entry.nr As SubName, tmp_portal_textgrouplist.ConfigName FROM tmp_portal_text, tmp_portal_textgroup_entry, tmp_portal_textgrouplist"
                    + " WHERE tmp_portal_textgroup_entry.textid = tmp_portal_text.textid AND tmp_portal_textgroup_entry.textgroupid = tmp_portal_textgrouplist.textgroupid AND tmp_portal_textgrouplist.configname NOT IN (SELECT name FROM portal_config WHERE configid = ?)"
                    + " AND NOT EXISTS (SELECT textgroupid FROM PORTAL_TEXTGROUP, PORTAL_CONFIG WHERE PORTAL_TEXTGROUP.configid = PORTAL_CONFIG.configid AND PORTAL_CONFIG.name = TMP_PORTAL_TEXTGROUPLIST.ConfigName AND PORTAL_TEXTGROUP.verticalid = TMP_PORTAL_TEXTGROUPLIST.verticalid AND PORTAL_TEXTGROUP.name = TMP_PORTAL_TEXTGROUPLIST.textgroupname)",_configId);
                break;
            default:
                yield break;
            }
            if (!rs.EOF) {
                while (!rs.EOF) {
                    // Name joins the group name and the child's sub name, e.g. group "Main" and
                    // control "Street" give "Main.Street".
                    yield return new Issue() { Check = "Parent-Refs", UnitType = unit.Label, Id = rs.GetInt("Id"), Name = rs.GetString("Name") + "." + rs.GetString("SubName"), Info = rs.GetString("ConfigName") };
                    rs.MoveNext();
                }
            }
            rs.Close();

            // Header units get a second pass over headers that carry a headername, since the first
            // query covers only rows whose headertypeid joins portal_headertype; a header with
            // both set is reported by each query.
            if (unit.UnitType == Contracts.UnitType.Header) {
                rs = this.ExecuteQuery("SELECT headerid As Id, tmp_portal_headergrouplist.headergroupname As Name, tmp_portal_header.headername As SubName, tmp_portal_headergrouplist.ConfigName FROM tmp_portal_header, tmp_portal_headergrouplist WHERE NOT tmp_portal_header.headername IS NULL AND tmp_portal_header.headergroupid = tmp_portal_headergrouplist.headergroupid AND tmp_portal_headergrouplist.configname NOT IN (SELECT name FROM portal_config WHERE configid = ?) AND NOT EXISTS (SELECT headergroupid FROM PORTAL_HEADERGROUP, PORTAL_CONFIG WHERE PORTAL_HEADERGROUP.configid = PORTAL_CONFIG.configid AND PORTAL_CONFIG.name = TMP_PORTAL_HEADERGROUPLIST.ConfigName AND PORTAL_HEADERGROUP.verticalid = TMP_PORTAL_HEADERGROUPLIST.verticalid AND PORTAL_HEADERGROUP.name = TMP_PORTAL_HEADERGROUPLIST.headergroupname)", _configId);
                if (!rs.EOF) {
                    while (!rs.EOF) {
                        yield return new Issue() { Check = "Parent-Refs", UnitType = unit.Label, Id = rs.GetInt("Id"), Name = rs.GetString("Name") + "." + rs.GetString("SubName"), Info = rs.GetString("ConfigName") };
                        rs.MoveNext();
                    }
                }
                rs.Close();
            }
        }
        /// <summary>
        /// Reports rows whose names collide when compared in upper case, e.g. "Name" and "NAME".
        /// For units with a vertical, the correlated subquery counts duplicates only within the
        /// outer row's vertical. State units and units without a name column yield nothing.
        /// </summary>
        IEnumerable<Issue> CheckCase(UnitInfo unit) {
            if (!String.IsNullOrEmpty(unit.NameCol) && unit.UnitType != Contracts.UnitType.State) {
                string dup = String.Format(CultureInfo.InvariantCulture, unit.HasVertical ? "SELECT UPPER(d.{0}) FROM TMP_{1} d WHERE d.verticalid = TMP_{1}.verticalid GROUP BY UPPER(d.{0}) HAVING count(*)>1" : "SELECT UPPER({0}) FROM TMP_{1} GROUP BY UPPER({0}) HAVING count(*)>1", unit.NameCol, unit.Table);
                // Ordering by name puts the colliding rows next to each other in the output.
                string sql = String.Format(CultureInfo.InvariantCulture, "SELECT {0} As Id, {1} As Name FROM TMP_{2} WHERE UPPER({1}) IN ({3}) ORDER BY name", unit.IdCol, unit.NameCol, unit.Table, dup);
                using (var rs = this.ExecuteQuery(sql)) {
                    while (!rs.EOF) {
                        yield return new Issue() { Check = "UCASE Duplicates", UnitType = unit.Label, Id = rs.GetInt("Id"), Name = rs.GetString("name") };
                        rs.MoveNext();
                    }
                }
            }
        }
        IEnumerable<Issue> CheckEmptyNames(UnitInfo unit) {
            // Units without a name column cannot have empty names, so they give no issues.
            if (String.IsNullOrEmpty(unit.NameCol)) yield break;
            string firstSql = String.Format(CultureInfo.InvariantCulture, "SELECT {0} As Id FROM TMP_{1} WHERE ", unit.IdCol, unit.Table);
            // Oracle stores an empty string as NULL, so a blank name trims to NULL there, while
            // other databases compare it with ''.
            if (global::update.Configuration.Data.Database.IsOracle) {
                firstSql = String.Format(CultureInfo.InvariantCulture, "{0}RTRIM({1}) IS NULL OR {1} IS NULL", firstSql, unit.NameCol);
            } else {
                firstSql = String.Format(CultureInfo.InvariantCulture, "{0}RTRIM({1}) = '' OR {1} IS NULL", firstSql, unit.NameCol);
            }
            using (var rs = this.ExecuteQuery(firstSql)) {
                while (!rs.EOF) {
                    yield return new Issue() { Check = "Empty Names", UnitType = unit.Label, Id = rs.GetInt("Id") };
                    rs.MoveNext();
                }
            }
        }
        IEnumerable<Issue> CheckTrailingBlanks(UnitInfo unit) {
            if (String.IsNullOrEmpty(unit.NameCol)) yield break;
            // LIKE '% ' matches names ending in a space. The RTrim condition then drops names made
            // only of blanks, which the empty-name check already reports, so "Abc " is listed and
            // "   " is not.
            string firstsql = String.Format(CultureInfo.InvariantCulture, "SELECT {0} As Id, {1} As Name FROM TMP_{2} WHERE {1} LIKE '% '", unit.IdCol, unit.NameCol, unit.Table);
            if (global::update.Configuration.Data.Database.IsOracle) { firstsql += " AND NOT RTrim(" + unit.NameCol + ") IS NULL ORDER BY name"; } else { firstsql += " AND RTrim(" + unit.NameCol + ")<>'' ORDER BY name"; }
            using (var rs = this.ExecuteQuery(firstsql)) {
                while (!rs.EOF) {
                    yield return new Issue() { Check = "Trailing Blank", UnitType = unit.Label, Id = rs.GetInt("Id"), Name = rs.GetString("name") };
                    rs.MoveNext();
                }
            }
        }
        /// <summary>
        /// Maps a check id to its iterator; any other id gives an empty sequence.
        /// </summary>
        IEnumerable<Issue> CheckUnit(ConsistencyCheck check, UnitInfo unit) {
            switch(check.Id) {
            case "chkTextRefs":  return CheckTextRefs(unit);
            case "chkParentRefs": return CheckParentRefs(unit);
            case "chkCase": return CheckCase(unit);
            case "chkEmptyNames": return CheckEmptyNames(unit);
            case "chkTrailingBlanks": return CheckTrailingBlanks(unit);
            case "chkDataModel": return new Issue[] { };
            default: return new Issue[] { };
            }
        }
    }
}
