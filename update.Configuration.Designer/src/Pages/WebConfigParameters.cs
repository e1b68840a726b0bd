/*
 * Renders and saves a designer page for editing the web configuration parameter values of the
 * current vertical. It can show every defined parameter, one named layout split into tabs, or
 * stored values whose parameter definitions no longer exist. OnLoad first saves any posted form,
 * then loads the winning stored value for each parameter name into a shared list, which
 * WriteScripts turns into JSON and WriteHtml turns into numbered form rows. Every row carries
 * parameter_, type_, value_ and inherit_ fields suffixed with its number, and the final row count
 * is posted back. Save uses that count to walk rows 1 to N, deleting the current configuration's
 * value for each row and recreating it only when the row's current-configuration checkbox was
 * ticked.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using update.Configuration.Contracts.Services;
using update.Configuration.Data;
using update.Configuration.Dao;
using update.Configuration.Designer.Data;
using update.Configuration.Entities;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
    /// <summary>
    /// Nothing on the page survives between the GET that renders the form and the POST that saves
    /// it, so Save works only from the posted field names and the hidden row count.
    /// </summary>
    public class WebConfigParameters : DesignerPage
    {
        /// <summary>
        /// Holds one entry per parameter name, carrying the value from the highest configid that
        /// has one. BuildParameterValues fills it during OnLoad, and WriteScripts and WriteHtml
        /// read it, so those must run after OnLoad. It starts empty, so both writers produce empty
        /// output when no values are stored.
        /// </summary>
        private List<Values> _parameterValues = new List<Values>();

        #region Properties

        /// <summary>
        /// Semicolon-separated "nr,tableid,fieldid" triples, one per Catalog row, built while
        /// WriteHtml runs. For example, catalog rows 3 and 7 give "3,12,4;7,12,5". It is reset at
        /// the start of WriteHtml, so it is only complete after WriteHtml returns.
        /// </summary>
        protected string CatComboInitString { get; private set; }
        /// <summary>
        /// Read from the query string on GET and from the posted hidden layoutname field on POST.
        /// An empty value selects all parameters, and "deleted" selects orphaned values.
        /// </summary>
        protected string LayoutName { get; private set; }
        /// <summary>
        /// Serves as the running row number while rows are written. Each row takes the next number,
        /// so after WriteHtml it equals the number of rows and is emitted as the hidden
        /// parametercount that Save loops over.
        /// </summary>
        protected int ParameterCount { get; private set; }

        #endregion

        /// <summary>
        /// Set when LayoutName is "deleted". It switches both the value query and the rendering to
        /// values without a definition.
        /// </summary>
        private bool _deletedParameters;

        #region OnLoad

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // A POST goes through Save first. Save also restores LayoutName from the form, so the
            // page re-renders the same view with the saved values.
            if (Request.ServerVariables[@"REQUEST_METHOD"] == @"POST")
                Save();
            else
                LayoutName = Request.QueryString.GetString(@"layoutname");

            // Save set ParameterCount from the posted total, so it must go back to zero here. The
            // write methods number rows by incrementing it, and a stale start would shift every
            // field suffix and the posted total.
            ParameterCount = 0;
            _deletedParameters = false;
            if (string.IsNullOrEmpty(LayoutName))
                PageTitle = @"Web configuration of all parameters";
            else if (LayoutName == @"deleted")
            {
                PageTitle = @"Web configuration of deleted parameters";
                _deletedParameters = true;
            }
            else
                PageTitle = @"Web configuration '" + LayoutName + "'";
            // Values are loaded only after the mode is known, because deleted mode uses a
            // different query.
            BuildParameterValues();
        }


        private void BuildParameterValues()
        {
            // The config clause is concatenated straight into the SQL after "IN", so it must
            // supply its own parentheses. Only the vertical id and names are bound as parameters.
            var configClause = GetConfigInClause();
            RecordSet webConfigValues;

            // Deleted mode keeps only values whose name has no definition for this vertical,
            // vertical 0, or any config in the clause. The clause appears twice, and VerticalId is
            // bound twice to fill both placeholders.
            if (_deletedParameters)
                webConfigValues = this.ExecuteQuery(
                    @"SELECT portal_webconfig_value.name, textvalue, "
                    + @"portal_webconfig_value.catvalid, portal_webconfig_value.configid, "
                    + @"portal_config.name As ConfigName "
                    + @"FROM portal_webconfig_value, portal_config "
                    + @"WHERE verticalid = ? AND portal_webconfig_value.name "
                    + @"NOT IN (SELECT name "
                    + @"FROM portal_webconfig WHERE (verticalid = ? OR verticalid = 0) AND configid IN "
                    + configClause + ") "
                    + @"AND portal_webconfig_value.configid IN " + configClause
                    + @" AND portal_webconfig_value.configid = portal_config.configid "
                    + @"ORDER BY portal_webconfig_value.name, portal_webconfig_value.configid DESC, verticalid DESC",
                    Array(VerticalId, VerticalId));

            else
                webConfigValues = this.ExecuteQuery(
                    @"SELECT portal_webconfig_value.name, textvalue, "
                    + @"portal_webconfig_value.catvalid, portal_webconfig_value.configid, "
                    + @"portal_config.name As ConfigName "
                    + @"FROM portal_webconfig_value, portal_config " + @"WHERE verticalid = ? "
                    + @"AND portal_webconfig_value.configid IN " + configClause
                    + @" AND portal_webconfig_value.configid = portal_config.configid "
                    + @"ORDER BY portal_webconfig_value.name, portal_webconfig_value.configid DESC, verticalid DESC",
                    Array(VerticalId));

            // When the query returns no rows, the list keeps its earlier contents, which is the
            // empty initial list on a fresh page.
            if (!webConfigValues.EOF)
            {
                _parameterValues = new List<Values>();
                var lastValueName = string.Empty;
                while (!webConfigValues.EOF)
                {
                    var name = webConfigValues.GetString("name");
                    // Rows arrive sorted by name, then configid descending, so the first row of
                    // each name is the one from the highest configid and later rows for that name
                    // are skipped. Example: rows (Theme, 20), (Theme, 10), (Zoom, 10) yield Theme
                    // from config 20 and Zoom from config 10.
                    if (lastValueName != name)
                    {
                        _parameterValues.Add(new Values
                                                 {
                                                     Name = webConfigValues.GetString("name"),
                                                     TextValue = webConfigValues.GetString("textvalue", string.Empty),
                                                     ConfigId = webConfigValues.GetInt("configid"),
                                                     ConfigName = webConfigValues.GetString("ConfigName"),
                                                     CatalogValueId = webConfigValues.GetInt("catvalid", -1)
                                                 });

                        lastValueName = name;
                    }

                    webConfigValues.MoveNext();
                }
            }

            webConfigValues.Close();
        }

        #endregion

        #region WriteScripts

        /// <summary>
        /// Writes the loaded values to the response as a JSON element named aParameterValues, with
        /// one child per parameter name holding textvalue and catvalid. Names in the list are
        /// already unique, so no child key repeats.
        /// </summary>
        protected void WriteScripts()
        {
            using (var writer = new JsonWriter(Response.Output) { EmitRootAsVar = true })
            {
                writer.WriteElementStart(@"aParameterValues");
                foreach (var value in _parameterValues)
                {
                    writer.WriteElementStart(value.Name);
                    writer.Write(@"textvalue", value.TextValue);
                    writer.Write(@"catvalid", value.CatalogValueId);
                    writer.WriteElementEnd();
                }
                writer.WriteElementEnd();
            }
        }

        #endregion

        #region WriteHtml

        /// <summary>
        /// Writes the editing table in one of three modes (deleted values, all parameters, or one
        /// layout's tabs), then the Save button and the hidden count and layout fields. It depends
        /// on OnLoad having filled the value list. The hidden parametercount can only follow the
        /// rows, because every row advances ParameterCount as it is written.
        /// </summary>
        protected void WriteHtml()
        {
            var configClause = GetConfigInClause();
            string statement;

            // Every row in the table uses five cells, matching the colspan=5 of the search, header
            // and footer rows.
            Response.Write(@"<TABLE class='u8-designer-table'>");

            // Search
            Response.Write(@"<TR>");
            Response.Write(@"<TD colspan=5><TABLE><TR>");
            Response.Write(@"<TD><input type='text' id='parameter_searchInput' style='width:250px' /></TD>");

            Response.WriteButtonCell("Search", "search();", @"btnSearch");
            Response.WriteButtonCell("Clear search", "clearSearch();", @"btnClearSearch");

            Response.Write(@"</TR></TABLE></TR>");

            // Cleared before rows are written so that Catalog rows from this render are the only
            // entries.
            CatComboInitString = string.Empty;

            if (_deletedParameters)
            {
                WriteTabHeader("Deleted Parameters", -1, -1);

                foreach (var value in _parameterValues)
                {
                    var name = value.Name;
                    // Only names longer than nine characters that do not start with "MenuOpen_"
                    // get a row. A short name such as "Zoom" is skipped, just like
                    // "MenuOpen_Main".
                    if ((name.Length > 9) && (name.Substring(0, 9) != "MenuOpen_"))
                        WriteDeletedParameter(value);
                }
            }
            else
                if (string.IsNullOrEmpty(LayoutName))
                {
                    // All-parameters mode gives a row to every distinct name defined for this
                    // vertical or vertical 0 in the clause, whether or not a value is stored.
                    // Sorting by name lets the lastName check drop duplicates that come from
                    // several configs or verticals.
                    WriteTabHeader(@"Parameters", -1, -1);
                    var lastName = string.Empty;

                    statement =
                        "SELECT name FROM portal_webconfig WHERE (verticalid = ? OR verticalid = 0) AND configid IN " + configClause + " ORDER BY name, configid DESC, verticalid DESC";
                    using (var webConfigs = this.ExecuteQuery(statement, Array(VerticalId)))
                    {
                        while (!webConfigs.EOF)
                        {
                            var name = webConfigs.GetString("name");
                            if (lastName != name)
                            {
                                WriteParameter(name, _parameterValues, _parameterValues.Count);
                                lastName = name;
                            }
                            webConfigs.MoveNext();
                        }
                    }
                }
                else
                {
                    // Layout mode uses only the first matching layout row. The ordering makes that
                    // row the one from the highest configid, with a vertical-specific layout ahead
                    // of vertical 0.
                    statement =
                        "SELECT webconfiglayoutid FROM portal_webconfig_layout WHERE name = ? AND "
                        + "(verticalid = ? OR verticalid = 0) AND configid IN " + configClause
                        + " ORDER BY configid DESC, verticalid DESC";
                    using (var webConfigLayout = this.ExecuteQuery(statement, Array(LayoutName, VerticalId)))
                    {
                        if (!webConfigLayout.EOF)
                        {
                            var layoutId = webConfigLayout.GetInt("webconfiglayoutid");

                            using (
                                var webConfigTab =
                                    this.ExecuteQuery(
                                        @"SELECT tabid, textgroupid, textid FROM portal_webconfig_tab WHERE webconfiglayoutid = ? ORDER BY tabid",
                                        Array(layoutId))) {
                                          if (!webConfigTab.EOF)
                                          {
                                              while (!webConfigTab.EOF)
                                              {
                                                  // Each tab heading shows the tab number and, when
                                                  // both text ids are non-negative, the tab's text
                                                  // after a colon.
                                                  WriteTabHeader(@"Tab #" + webConfigTab.GetIntAsString("tabid"),
                                                                 webConfigTab.GetInt("textgroupid"),
                                                                 webConfigTab.GetInt("textid"));

                                                  using (
                                                      var webConfigTabEntries =
                                                          this.ExecuteQuery(
                                                              @"SELECT name FROM portal_webconfig_tabentry "
                                                              + @"WHERE webconfiglayoutid = ? AND tabid = ? "
                                                              + @"ORDER BY fieldnr",
                                                              Array(layoutId, webConfigTab.GetInt("tabid")))) {
                                                      if (!webConfigTabEntries.EOF)
                                                      {
                                                          // lastName restarts for each tab, so a parameter
                                                          // listed in two tabs gets a row in each. Inside one
                                                          // tab, only consecutive repeats are skipped, in
                                                          // fieldnr order.
                                                          var lastName = string.Empty;
                                                          while (!webConfigTabEntries.EOF)
                                                          {
                                                              var name = webConfigTabEntries.GetString("name");
                                                              if (lastName != name)
                                                              {
                                                                  // The whole value list and its count are passed so
                                                                  // WriteParameter can find this name's stored value
                                                                  // by scanning.
                                                                  WriteParameter(name, _parameterValues,
                                                                                 _parameterValues.Count);
                                                                  lastName = name;
                                                              }
                                                              webConfigTabEntries.MoveNext();
                                                          }
                                                      }
                                                  }

                                                  webConfigTab.MoveNext();
                                              }
                                          }
                                      }
                        }
                    }
                }

            Response.Write("<TR class='u8-designer-footerline'><TD colspan=5>");

            Response.WriteButton("Save", "save();", @"btnSave");

            Response.Write("</TD></TR></TABLE>");
            // Written after all rows, since only now does ParameterCount hold the total. Save
            // reads fields 1 through this number.
            Response.Write(@"<input type='hidden' name='parametercount' value='" + ParameterCount + @"' />");
            // The layout name is posted back so that after saving, OnLoad rebuilds the same layout
            // view.
            Response.Write(@"<input type='hidden' name='layoutname' value='" + HttpUtility.HtmlAttributeEncode(LayoutName) + @"' />");
        }

        /// <summary>
        /// Writes the trimmed default text stored for a text group and number straight into the
        /// response. Nothing is written when no row matches.
        /// </summary>
        private void WriteText(int textGroupId, int textId)
        {
            using (
                var textFromId =
                    this.ExecuteQuery(
                        @"SELECT default_text FROM portal_textfromid WHERE textgroupid=? AND nr=?",
                        Array(textGroupId, textId)))
            {
                if (!textFromId.EOF)
                {
                    Response.Write(textFromId.GetString("default_text", string.Empty).Trim());
                }
            }
        }

        /// <summary>
        /// Writes a tab heading row plus the five column titles every parameter row fills. Example:
        /// ("Tab #2", 5, 40) writes "Tab #2: " followed by the text for group 5, number 40. When
        /// either id is negative, only the fixed text is written.
        /// </summary>
        private void WriteTabHeader(string fixedText, int textGroupId, int textId)
        {
            Response.Write(@"<TR class='u8-designer-headline'><TD colspan=5><b>" + HttpUtility.HtmlEncode(fixedText));
            if ((textGroupId >= 0) & (textId >= 0))
            {
                if (!string.IsNullOrEmpty(fixedText))
                    Response.Write(": ");
                WriteText(textGroupId, textId);
            }
            Response.Write(@"</b></TD></TR>");
            Response.Write(
                @"<TR class='u8-designer-headline'><TD>Name</TD><TD>Display Label</TD><TD><b>Value</b></TD><TD><b>Define in current<br />configuration</b>:</TD><TD>Currently<br />defined in:</TD></TR>");
        }


        /// <summary>
        /// Writes the options of one webconfigid in one of three forms: radio cells, option
        /// elements for an enclosing select, or checkboxes. value is the stored value used to mark
        /// the current choice. name is the row number used in the field ids and names.
        /// </summary>
        private void WriteOptions(int webConfigId, string name, string mode, string value)
        {
            RecordSet webConfigOptions;

            // Oracle gets the (+) outer-join syntax and other databases get ANSI LEFT OUTER JOIN.
            // Both keep options that have no text row, and for those default_text comes back null.
            if (Database.IsOracle)
            {
                webConfigOptions = this.ExecuteQuery(
                    @"SELECT textvalue, default_text FROM portal_webconfig_option, "
                    + @"portal_textfromid WHERE portal_webconfig_option.textgroupid = "
                    + @"portal_textfromid.textgroupid(+) AND portal_webconfig_option.textid "
                    + @"= portal_textfromid.nr(+) AND webconfigid = ? "
                    + @"ORDER BY portal_webconfig_option.nr",
                    Array(webConfigId));
            }
            else
            {
                webConfigOptions = this.ExecuteQuery(
                    @"SELECT textvalue, default_text FROM portal_webconfig_option "
                    + @"LEFT OUTER JOIN portal_textfromid ON portal_webconfig_option.textgroupid "
                    + @"= portal_textfromid.textgroupid AND portal_webconfig_option.textid "
                    + @"= portal_textfromid.nr WHERE webconfigid = ? ORDER BY portal_webconfig_option.nr",
                    Array(webConfigId));
            }

            // Counts radio cells in the current table row so radios wrap two per row.
            int count = 0;
            value = value.Trim();
            var selected = false;

            HttpResponse res = Response;

            string[] checkboxValues = null;
            // Checkboxes stores several choices as a comma-separated list. Each split entry is
            // compared untrimmed with the trimmed option value, so "a,b" checks options a and b.
            if ((mode == @"Checkboxes") && !string.IsNullOrEmpty(value))
                checkboxValues = value.Split(',');

            while (!webConfigOptions.EOF)
            {
                var textValue = webConfigOptions.GetString("textvalue", string.Empty).Trim();
                string escapedValue = HttpUtility.HtmlAttributeEncode(textValue);
                // When no text row was joined, the option's own value doubles as its visible
                // label.
                string readableText = webConfigOptions.GetString("default_text", textValue).Trim();
                switch (mode)
                {
                    case "Radiobutton":
                        // count runs 1, 2, and at the third option a new table row starts with
                        // count reset to 1. As a result, options 1–2, 3–4 and 5–6 share rows.
                        if (count == 2)
                        {
                            res.Write(@"</tr><tr>");
                            count = 1;
                        }
                        else
                            count++;

                        // All radios of a row share the name value_nr, so only the checked one
                        // posts a value_nr, which Save then reads.
                        res.Write(@"<TD><input type='radio' id='value_" + name + @"_" + escapedValue + "' name='value_"
                                  + name + @"' value='" + escapedValue + @"'");
                        if (textValue == value)
                            res.Write(@" checked");

                        // The row number, not the parameter name, is what value_changed receives.
                        res.Write(@" onchange='value_changed(" + name + @");' />" + readableText + @"</TD>");
                        break;
                    case "Select":
                        res.Write(@"<option value='" + escapedValue + @"'");
                        if (textValue == value)
                        {
                            res.Write(@" selected");
                            selected = true;
                        }

                        res.Write(@">" + readableText + @"</option>");
                        break;
                    case "Checkboxes":
                        res.Write(@"<input type='checkbox' id='value_" + name + @"_" + escapedValue + @"' name='value_"
                                  + name + @"' value='" + escapedValue + @"'");
                        // Matching uses a current-culture comparison of each stored entry against
                        // the option's value.
                        if ((checkboxValues != null) && checkboxValues.Any(v => string.Compare(v, textValue, StringComparison.CurrentCulture) == 0))
                            res.Write(@" checked");

                        res.Write(@" onchange='value_changed(" + name + @");' />" + readableText + @"<br/>");
                        break;
                }
                webConfigOptions.MoveNext();
            }

            webConfigOptions.Close();

            // When no option matched, an extra selected option is added so the select still shows
            // and posts the stored value instead of defaulting to the first option. Example: a
            // stored "Blue" with options Red and Green adds "Invalid Value 'Blue'". An empty
            // stored value adds an empty "no value" choice.
            if ((mode == "Select") & !selected)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    res.Write(@"<option value='" + HttpUtility.HtmlAttributeEncode(value) + @"' selected>Invalid Value '" + HttpUtility.HtmlEncode(value) + @"'</option>");
                }
                else
                {
                    res.Write(@"<option value='' selected>no value</option>");
                }
            }
        }

        private void WriteSpecialOptions(string statement, bool hasConfigId, bool hasVerticalId, string textValue)
        {
            var configClause = GetConfigInClause();
            string preparedStatement = hasConfigId
                                      ? statement.Replace(@"@configs", configClause)
                                      : statement;
            object[] arguments = hasVerticalId
                                ? Array(VerticalId)
                                : Array();
            var selected = false;

            var lastLabel = string.Empty;
            using (var options = this.ExecuteQuery(preparedStatement, arguments))
            {
                while (!options.EOF)
                {
                    var label = options.GetString("DisplayText");
                    // Consecutive rows with the same DisplayText collapse to the first, so the
                    // statement's ordering decides which Value a label offers. Rows with Enabled
                    // of zero or less are not offered, but they still become lastLabel.
                    if (label != lastLabel)
                    {
                        lastLabel = label;

                        var isEnabled = options.GetInt("Enabled");

                        if (isEnabled > 0)
                        {
                            Response.Write(@"<option value='" + HttpUtility.HtmlAttributeEncode((string)options["Value"]) + "'");
                            // The current choice is found by comparing the string form of Value
                            // with the stored text.
                            if (options["Value"].Value.ToString() == textValue)
                            {
                                Response.Write(@" selected");
                                selected = true;
                            }
                            Response.Write(@">" + label + @"</option>");
                        }
                    }

                    options.MoveNext();
                }
            }

            // Uses the same fallback as WriteOptions. A stored value with no matching option stays
            // selectable as "Unknown Value", and a blank or whitespace value yields an empty "no
            // value" choice.
            if (!selected)
            {
                if (!string.IsNullOrEmpty(textValue.Trim()))
                {
                    Response.Write(@"<option value='" + HttpUtility.HtmlAttributeEncode(textValue) + @"' selected>Unknown Value '" + HttpUtility.HtmlEncode(textValue) +
                                   @"'</option>");
                }
                else
                {
                    Response.Write(@"<option value='' selected>no value</option>");
                }
            }
        }


        /// <summary>
        /// Returns the webconfigid of the named definition from the highest configid, preferring
        /// vertical-specific over vertical 0, or -1 when none exists. Callers treat -1 as having no
        /// option list.
        /// </summary>
        private int GetWebConfigId(string name)
        {
            var configClause = GetConfigInClause();
            using (
                var webConfigs =
                    this.ExecuteQuery(
                        "SELECT webconfigid FROM portal_webconfig WHERE name = ? AND (verticalid = 0 OR verticalid = ?) AND configid IN " +
                        configClause + " ORDER BY configid DESC, verticalid DESC", Array(name, VerticalId)))
            {
                if (!webConfigs.EOF)
                    return webConfigs.GetInt("webconfigid");

                return -1;
            }
        }


        private string GetText(int textGroupId, int textId)
        {
            // Callers pass Int32.MinValue as the GetInt default for a missing id. Either id having
            // that value therefore means no text, and an empty string is returned without a query.
            if ((textGroupId == Int32.MinValue) | (textId == Int32.MinValue))
                return string.Empty;
            using (
                RecordSet langs =
                    this.ExecuteQuery(
                        @"SELECT default_text FROM portal_textfromid WHERE textgroupid = ? AND nr = ?",
                        Array(textGroupId, textId)))
            {
                if (langs.EOF)
                    return string.Empty;
                return langs.GetString("default_text", string.Empty);
            }
        }

        private int WriteCheckMenu(string name, int parameterCount, string displayText)
        {
            var configClause = GetConfigInClause();
            var menus = 0;
            var menuClause = string.Empty;
            using (
                var menuWithExtends =
                    this.ExecuteQuery(
                        @"SELECT portal_menuitem.menuid, extendsparent FROM portal_menuitem, portal_menu "
                        + @"WHERE portal_menuitem.menuid = portal_menu.menuid AND configid IN " + configClause
                        + @" AND verticalid = ? AND label = ? ORDER BY configid DESC", 
                        Array(VerticalId, "FRLEFT_UPDATE.NET")))
            {
                var beforeEof = true;

                // Menus arrive newest configid first, and their ids are collected up to and
                // including the first menu that does not extend its parent. Example: if the menus
                // in configs 30 and 20 extend their parent and the one in 10 does not, all three
                // ids are collected and a menu in config 5 is never read.
                while (beforeEof & !menuWithExtends.EOF)
                {
                    // A missing ExtendsParent counts as 0, which ends the chain at that menu.
                    int extendsParent = menuWithExtends.GetInt("ExtendsParent", 0);
                    if (string.IsNullOrEmpty(menuClause))
                        menuClause = menuWithExtends.GetIntAsString("menuid");
                    else
                        menuClause += ", " + menuWithExtends.GetIntAsString("menuid");

                    if (extendsParent == 0)
                        beforeEof = false;

                    menuWithExtends.MoveNext();
                }
            }

            // When no menu carries the label, no rows are written and 0 is returned.
            if (!string.IsNullOrEmpty(menuClause))
            {
                //   portal_menu (member) is extension to menu -12
                menuClause = "(" + menuClause + ",-12)";

                // Lists the entries of every collected menu, each joined to its menu item in the
                // config clause for this vertical or vertical 0 to get its text. Entries are
                // ordered by the owning menu's config, then by entry position.
                string statement =
                    @"SELECT menuentry, portal_menuitem.textgroupid, portal_menuitem.textid "
                    + @"FROM portal_menuentry, portal_menuitem, portal_menuitem p "
                    + @"WHERE p.menuid IN " + menuClause
                    + @" AND p.menuid = portal_menuentry.menuid AND portal_menuentry.menuentry = portal_menuitem.label "
                    + @"AND portal_menuitem.configid IN " + configClause
                    + @" AND (portal_menuitem.verticalid = ? OR portal_menuitem.verticalid = 0) "
                    + @"ORDER BY p.configid, portal_menuentry.nr";

                using (RecordSet menuEntries = this.ExecuteQuery(statement, Array(VerticalId)))
                {
                    string lastMenu = string.Empty;
                    while (!menuEntries.EOF)
                    {
                        string menuEntry = menuEntries.GetString("menuentry");
                        // Only consecutive repeats of an entry are skipped. An entry whose item
                        // has no text gets no row and uses up no number.
                        if (lastMenu != menuEntry)
                        {
                            int textGroupId =
                                menuEntries.GetInt("textgroupid", Int32.MinValue);
                            int textId = menuEntries.GetInt("textid", Int32.MinValue);
                            string displayMenuName = GetText(textGroupId, textId);
                            if (!string.IsNullOrEmpty(displayMenuName))
                            {
                                menus++;
                                string menuName = name + @"_" + menuEntry;
                                Response.Write(@"<TR class='u8-webconfig-parameter' id='parameter_" + HttpUtility.HtmlAttributeEncode(menuName) + @"'><TD>"
                                               + HttpUtility.HtmlEncode(menuName) + @"</TD><TD>");
                                // The parameter's label appears only in the first row of the
                                // group, so following rows have an empty label cell.
                                if (menus == 1)
                                    Response.Write(
                                        @"<b>" + displayText + @":</b>");

                                // Example: if ParameterCount was 4 on entry, the third row written
                                // gets number 7.
                                string nr =
                                    Convert.ToString(parameterCount + menus, CultureInfo.CurrentCulture);

                                int configParameterValueConfigId;
                                string configParameterValueTextValue;
                                string configParameterValueConfigName;

                                string checkStatement = @"SELECT textvalue, portal_webconfig_value.configid, portal_config.name As ConfigName "
                                                        + @"FROM portal_webconfig_value, portal_config "
                                                        + @"WHERE portal_webconfig_value.name = ? "
                                                        + @"AND verticalid = ? AND portal_webconfig_value.configid IN " + configClause 
                                                        + @" AND portal_webconfig_value.configid = portal_config.configid "
                                                        +@"ORDER BY portal_webconfig_value.configid DESC, verticalid DESC";

                                // Each entry's value is read by its own query, taking the row from
                                // the highest configid. When no row exists, the box is unchecked
                                // and the source shows "no value".
                                using (RecordSet checkParameterValue = this.ExecuteQuery(checkStatement, Array(name + @"_" + menuEntry, VerticalId)))
                                {
                                    if (checkParameterValue.EOF)
                                    {
                                        configParameterValueConfigName = @"no value";
                                        configParameterValueTextValue = string.Empty;
                                        configParameterValueConfigId = -1;
                                    }
                                    else
                                    {
                                        configParameterValueConfigName = checkParameterValue.GetString(@"ConfigName", "no value");
                                        configParameterValueTextValue = checkParameterValue.GetString("textvalue", string.Empty);
                                        configParameterValueConfigId = checkParameterValue.GetInt("configid", -1);
                                    }
                                }
                                Response.Write(@"</TD><TD>");
                                Response.Write(@"<INPUT TYPE='checkbox' id='value_" + nr + @"' name='value_" + nr + @"'");

                                int configParameterValueInt;
                                // The box is checked only when the stored text parses as a
                                // positive integer. "1" checks it, while "0", an empty string or
                                // "yes" do not.
                                if (Int32.TryParse(configParameterValueTextValue, out configParameterValueInt)
                                    && (configParameterValueInt > 0))
                                    Response.Write(@" checked");
                                Response.Write(@" onchange='value_changed(" + nr + @");'>" +
                                               @"<b>" + displayMenuName + "</b></TD><TD>");

                                Response.Write(@"<INPUT type='checkbox' id='inherit_" + nr + "' name='inherit_" + nr
                                               + @"' ");
                                // The current-configuration box is ticked when the value comes
                                // from this page's ConfigId. Leaving it ticked keeps or creates
                                // the value on Save.
                                if (configParameterValueConfigId == ConfigId)
                                    Response.Write(@" checked");

                                Response.Write(@"></TD><TD>" + HttpUtility.HtmlEncode(configParameterValueConfigName) + @"</TD></TR>");

                                Response.Write(@"<input type='hidden' id='parameter_" + nr + @"' name='parameter_" + nr +
                                               @"' value='" + HttpUtility.HtmlAttributeEncode(menuName) + @"'>");
                                // Type Checkbox makes Save store 1 or 0 for this row.
                                Response.Write(@"<input type='hidden' id='type_" + nr + @"' name='type_" + nr +
                                               @"' value='Checkbox'>");
                            }

                            lastMenu = menuEntry;
                        }

                        menuEntries.MoveNext();
                    }
                }
            }

            return menus;
        }

        /// <summary>
        /// Writes an editable text row for a value that has no definition, prefilled with its
        /// stored text and source config. The type "deleted" makes Save store the text exactly as
        /// typed.
        /// </summary>
        private void WriteDeletedParameter(Values value)
        {
            Response.Write(@"<tr class='u8-webconfig-parameter' id='parameter_" + HttpUtility.HtmlAttributeEncode(value.Name) + @"'><td>" +
                           HttpUtility.HtmlEncode(value.Name) + @"</td><td></td><td>");

            // Incremented before use so that numbering starts at 1, which is where Save's loop
            // begins.
            ParameterCount++;
            Response.Write(@"<input type='text' id='value_" + ParameterCount + @"' name='value_" + ParameterCount +
                           @"' value='" + HttpUtility.HtmlAttributeEncode(value.TextValue) + @"'");
            Response.Write(@" onchange='value_changed(" + ParameterCount + @");'");
            Response.Write(@">");

            Response.Write(@"</td><td>");
            Response.Write(@"<input type='checkbox' id='inherit_" + ParameterCount + @"' name='inherit_" +
                           ParameterCount + @"' ");
            if (value.ConfigId == ConfigId)
                Response.Write(@" checked");
            Response.Write(@"></td><td>" + HttpUtility.HtmlEncode(value.ConfigName) + @"</td></tr>");
            Response.Write(@"<input type='hidden' id='parameter_" + ParameterCount + @"' name='parameter_" +
                           ParameterCount + @"' value='" + HttpUtility.HtmlAttributeEncode(value.Name) + @"'>");
            Response.Write(@"<input type='hidden' id='type_" + ParameterCount + @"' name='type_" + ParameterCount +
                           @"' value='deleted'>");
            Response.Write(@"</TR>");
        }

        /// <summary>
        /// Writes the row for one defined parameter. The input is chosen from the first definition
        /// row, meaning the highest configid with vertical-specific ahead of vertical 0, and
        /// prefilled from parameterValue. When no definition matches, nothing is written and
        /// ParameterCount stays unchanged.
        /// </summary>
        private void WriteParameter(string name, IReadOnlyList<Values> parameterValue, int parameterValueCount)
        {
            var configClause = GetConfigInClause();
            var statement =
                @"SELECT webconfigid, portal_webconfig_type.name As TypeName, textgroupid, textid, optionsfrom, "
                + @"portal_webconfig.tableid, portal_webconfig.fieldid, select_statement, hasconfigid, hasverticalid "
                + @"FROM portal_webconfig, portal_webconfig_type "
                + @"WHERE portal_webconfig.name = ? AND portal_webconfig.webconfigtypeid = portal_webconfig_type.webconfigtypeid "
                + @"AND (verticalid = ? OR verticalid = 0) AND configid IN " + configClause
                + @" ORDER BY configid DESC, verticalid DESC";

            using (RecordSet webConfig = this.ExecuteQuery(statement, Array(name, VerticalId)))
            {
                if (!webConfig.EOF)
                {
                    var parameterType = webConfig.GetString("TypeName");
                    int textGroupId = webConfig.GetInt("textgroupid", Int32.MinValue);
                    int textId = webConfig.GetInt("textid", Int32.MinValue);
                    string displayLabel = GetText(textGroupId, textId);
                    int catalogTable = webConfig.GetInt("tableid");
                    int catalogField = webConfig.GetInt("fieldid");

                    if (parameterType == @"Check:Menu")
                    {
                        // WriteCheckMenu numbers its rows starting after the current
                        // ParameterCount, and the count it returns is added afterwards, so
                        // numbering stays continuous.
                        int menus = WriteCheckMenu(name, ParameterCount, displayLabel);
                        ParameterCount += menus;
                        return;
                    }
         
                    Response.Write(@"<TR class='u8-webconfig-parameter' id='parameter_" + HttpUtility.HtmlAttributeEncode(name) + @"'><TD>" + HttpUtility.HtmlEncode(name) +
                           @"</TD><TD>");
                    // Incremented before use so the first row is 1. nr becomes the suffix of every
                    // field in this row.
                    ParameterCount++;
                    var nr = Convert.ToString(ParameterCount, CultureInfo.CurrentCulture);
                    var webConfigId = webConfig.GetInt("webconfigid", -1);
                    var selectStatement = webConfig.GetString("select_statement");
                    var hasConfig = webConfig.GetBoolean("hasconfigid", false);
                    var hasVertical = webConfig.GetBoolean("hasverticalid", false);
                    var optionsFrom = webConfig.GetString("optionsfrom");

                    string displayText;
                    if (string.IsNullOrEmpty(displayLabel))
                        displayText = @"<i>no label</i>";
                    else
                        displayText = @"<b>" + displayLabel + @":</b>";
                    // A Checkbox shows its label beside the box instead of in the label column.
                    if (parameterType != "Checkbox")
                        Response.Write(displayText);
                    Response.Write(@"</TD><TD>");
            
                    var found = false;
                    var valueIndex = 0;
                    // Linear search of the first parameterValueCount entries for this name. From
                    // here on, displayLabel holds the current value rather than the label.
                    while ((valueIndex < parameterValueCount) & !found)
                    {
                        if (parameterValue[valueIndex].Name == name)
                            found = true;
                        else
                            valueIndex++;
                    }

                    string configParameterValueConfigName;
                    int configParameterValueConfigId;
                    if (found)
                    {
                        displayLabel = parameterValue[valueIndex].TextValue;
                        configParameterValueConfigId = parameterValue[valueIndex].ConfigId;
                        configParameterValueConfigName = parameterValue[valueIndex].ConfigName;
                    }
                    else
                    {
                        displayLabel = string.Empty;
                        configParameterValueConfigName = @"no value";
                        configParameterValueConfigId = -1;
                    }

                    // A stored select statement takes precedence over the parameter type.
                    if (!string.IsNullOrEmpty(selectStatement))
                    {
                        Response.Write(@"<select id='value_" + nr + @"' name='value_" + nr + @"'");
                        Response.Write(@" onchange='value_changed(" + nr + @");'>");
                        WriteSpecialOptions(selectStatement, hasConfig, hasVertical, displayLabel);
                        Response.Write(@"</select>");
                    }
                    else
                        switch (parameterType)
                        {
                            case "Character":
                                displayLabel = HttpUtility.HtmlAttributeEncode(displayLabel);
                                Response.Write(@"<input type='text' id='value_" + nr + @"' name='value_" + nr + @"' value='" +
                                               displayLabel);
                                Response.Write(@"' onchange='value_changed(" + nr + @");' />");
                                break;
                            case "Number":
                                displayLabel = HttpUtility.HtmlAttributeEncode(displayLabel);
                                // An empty Number value is shown as 0.
                                if (string.IsNullOrEmpty(displayLabel))
                                    displayLabel = @"0";
                                Response.Write(@"<input type='text' id='value_" + nr + @"' name='value_" + nr + @"' value='" +
                                               displayLabel);
                                Response.Write(@"' onchange='value_changed(" + nr + @");' />");
                                break;
                            case "Checkbox":
                                Response.Write(@"<input TYPE='checkbox' id='value_" + nr + @"' name='value_" + nr +
                                               @"'");
                                int intValue;
                                // Like menu rows, the box is checked only for a positive integer
                                // value.
                                if (Int32.TryParse(displayLabel, out intValue) && (intValue > 0))
                                    Response.Write(@" checked");
                                Response.Write(@" onchange='value_changed(" + nr + @");' />" + displayText);
                                break;
                            case "Catalog":
                                // Writes a placeholder div and a hidden input named by the bare
                                // number, without a value_ prefix. This row's number, table and
                                // field are registered in CatComboInitString instead of being
                                // given a value here.
                                Response.Write(@"<div id='div_" + nr + @"'></div>" + @"<input type='hidden' id='" + nr +
                                               @"' name='" + nr + @"' />");
                                var initOptions = nr + "," + catalogTable + "," + catalogField;
                                if (string.IsNullOrEmpty(CatComboInitString))
                                    CatComboInitString = initOptions;
                                else
                                    CatComboInitString += @";" + initOptions;
                                break;
                            case "Radiobutton":
                                // Options come from the parameter's own webconfigid unless
                                // optionsfrom names another parameter whose definition supplies
                                // them. When the id is -1, a narrow text input with the raw value
                                // and the name of the option source is shown instead.
                                int value = optionsFrom == null ? webConfigId : GetWebConfigId(optionsFrom);
                                if (value > -1)
                                {
                                    Response.Write(@"<TABLE><TR>");
                                    WriteOptions(value, nr, @"Radiobutton", displayLabel);
                                    Response.Write(@"</TR></TABLE>");
                                }
                                else
                                {
                                    Response.Write(@"<input type='text' id='value_" + nr + @"' style='width:50px' name='value_" + nr + @"' value='" + HttpUtility.HtmlAttributeEncode(displayLabel) + @"'");
                                    Response.Write(@" onchange='value_changed(" + nr + @");' /> (-&gt; " + HttpUtility.HtmlEncode(optionsFrom) + @")");
                                }
                                break;
                            case "Combobox":
                                value = optionsFrom == null ? webConfigId : GetWebConfigId(optionsFrom);
                                if (value > -1)
                                {
                                    Response.Write(@"<select id='value_" + nr + @"' name='value_" + nr + @"'");
                                    Response.Write(@" onchange='value_changed(" + nr + @");'>");
                                    WriteOptions(value, nr, @"Select", displayLabel);
                                    Response.Write(@"</select>");
                                }
                                else
                                {
                                    Response.Write(@"<input type='text' id='value_" + nr + @"' style='width:50px' name='value_" + nr + @"' value='" + HttpUtility.HtmlAttributeEncode(displayLabel) + @"'");
                                    Response.Write(@" onchange='value_changed(" + nr + @");' /> (-&gt; " + HttpUtility.HtmlEncode(optionsFrom) + @")");
                                }
                                break;
                            case "Checkboxes":
                                value = optionsFrom == null ? webConfigId : GetWebConfigId(optionsFrom);
                                if (value > -1)
                                {
                                    WriteOptions(value, nr, @"Checkboxes", displayLabel);
                                }
                                else
                                {
                                    Response.Write(@"<input type='text' id='value_" + nr + @"' style='width:50px' name='value_" + nr + @"' value='" + HttpUtility.HtmlAttributeEncode(displayLabel) + @"'");
                                    Response.Write(@" onchange='value_changed(" + nr + @");' /> (-&gt; " + HttpUtility.HtmlEncode(optionsFrom) + @")");
                                }
                                break;
                        }

                    Response.Write(@"</TD><TD>");
                    Response.Write(@"<input type='checkbox' id='inherit_" + nr + @"' name='inherit_" + nr + @"' ");
                    // Ticked when the current value belongs to this configuration. Unticking it
                    // makes Save delete that value.
                    if (configParameterValueConfigId == ConfigId)
                        Response.Write(@" checked");
                    Response.Write(@" /></TD><TD>" + HttpUtility.HtmlEncode(configParameterValueConfigName));
                    // The hidden name and type fields tell Save which parameter the row is and how
                    // to coerce its value.
                    Response.Write(@"<input type='hidden' id=parameter_" + nr + @" name='parameter_" + nr + @"' value='" +
                                   HttpUtility.HtmlAttributeEncode(name) + @"' />");
                    Response.Write(@"<input type='hidden' id='type_" + nr + @"' name='type_" + nr + @"' value='" +
                                   HttpUtility.HtmlAttributeEncode(parameterType) + @"' />");
                    Response.Write(@"</TD></TR>");
                }
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// For each posted row from 1 to parametercount, deletes the value for the row's name in
        /// the current configuration and vertical, then recreates it only when the row's inherit
        /// box was ticked. Unticking therefore removes this configuration's value, and on the next
        /// load a value from another configuration in the clause can show instead. OnLoad runs this
        /// before loading values, so the page shows the saved state.
        /// </summary>
        private void Save()
        {
            ParameterCount = Request.Form.GetInt32(@"parametercount");
            LayoutName = Request.Form.GetString(@"layoutname");
            
            for (int parameterNr = 1; parameterNr <= ParameterCount; parameterNr++)
            {
                var name = Request.Form.GetString(@"parameter_" + parameterNr);
                var inherit = Request.Form.GetString(@"inherit_" + parameterNr);

                var type = Request.Form.GetString(@"type_" + parameterNr);
                // A new DAO is created for each row.
                var dao = CreateDao<WebConfigParameterValueDao>();
                dao.Delete(ConfigAndVertical, name);
                // An unticked checkbox posts nothing, so inherit is empty for rows not defined in
                // the current configuration.
                if (!string.IsNullOrEmpty(inherit) && !string.IsNullOrEmpty(inherit))
                {
                    // A missing value_ field yields a single space. The Checkbox branch relies on
                    // that default to detect an unticked box.
                    var value = Request.Form.GetString(@"value_" + parameterNr, @" ");
                    // A missing catvalid_ field becomes Int32.MinValue.
                    var catalogValueId = Request.Form.GetInt32(@"catvalid_" + parameterNr, Int32.MinValue);

                    // Checkbox inputs on this page have no value attribute, so a ticked box posts
                    // "on" and is stored as "1". An unticked one is missing, falls back to " ",
                    // and is stored as "0".
                    if (type == @"Checkbox")
                    {
                        if ((value != @" ") & !string.IsNullOrEmpty(value))
                            value = @"1";
                        else
                            value = @"0";
                    }

                    var param = new WebConfigParameterValue
                                    {
                                        Name = name,
                                        Value = value,
                                        VerticalId = VerticalId,
                                        ConfigId = ConfigId,
                                        CatalogValueId = catalogValueId
                                    };
                    dao.Create(param);
                }
            }
        }

        #endregion
 
        #region Nested type: Values

        /// <summary>
        /// Holds one loaded value row: the winning text, its config id and config name, and the
        /// catalog value id (-1 when null).
        /// </summary>
        private class Values
        {
            public string Name { get; set; }
            public string TextValue { get; set; }
            public int ConfigId { get; set; }
            public string ConfigName { get; set; }
            public int CatalogValueId { get; set; }
        }

        #endregion
    }
}
