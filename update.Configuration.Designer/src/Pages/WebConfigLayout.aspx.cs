/*
 * Loads a named web configuration layout for the current config scope, saves edits posted back
 * from the page, and writes the layout data out as JSON for the client script. A layout is a list
 * of tabs, each with a label text (text group and text id) and an ordered list of parameter names.
 * On a POST, OnLoad calls Save first and only then looks the layout up, so the lookup sees the
 * saved data. WriteScript reads the stored tabs and their entries, then lists every available
 * parameter once by name, with an index from name to position.
 */
using System;
using System.Globalization;
using update.Configuration.Dao;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;
using update.Configuration.Entities;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
    public class WebConfigLayout : DesignerPage
    {
        /// <summary>
        /// False when no layout row matches; otherwise true only when the chosen row belongs to the
        /// page's own ConfigId. Only then is a PackageContext set.
        /// </summary>
        protected bool Editable
        {
            get;
            private set;
        }

        protected string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Set to -1 when the lookup finds no matching row.
        /// </summary>
        protected int WebConfigLayoutId
        {
            get;
            private set;
        }

        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);

            var configClause = this.GetConfigInClause();

            // On a POST the name is read from the form inside Save; otherwise it comes from the
            // query string.
            if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
            {
                Save();
            }
            else
            {
                Name = Request.QueryString.GetString("name");
            }

            int configId = -1;

            // Only the first row is read, so the highest configid wins, and within it a row for
            // the current vertical beats one with verticalid 0.
            const string sql = "SELECT webconfiglayoutid, configid FROM portal_webconfig_layout WHERE name = ? AND configid IN " + "{0}" + " AND (verticalid = 0 OR verticalid = ?) ORDER BY configid DESC, verticalid DESC";
            using (var recSet = this.ExecuteQuery(String.Format(CultureInfo.InvariantCulture, sql, configClause), this.Name, this.VerticalId))
            {
                if (recSet.EOF)
                {
                    WebConfigLayoutId = -1;
                    Editable = false;
                }
                else
                {
                    WebConfigLayoutId = recSet.GetInt("webconfiglayoutid");
                    configId = recSet.GetInt("configid");
                    // For example, if ConfigId is 5 and the first row has configid 5, the layout
                    // is editable; if that row came from another config in the clause, it is
                    // read-only.
                    Editable = configId == ConfigId;
                }
            }

            // set page title
            PageTitle = "Web Configuration Layout '" + Name + "'";

            if (Editable)
            {
                this.PackageContext = new PackageContext { UnitType = update.Configuration.Contracts.UnitType.WebConfigLayout, Name = Name, ConfigId = configId };
            }
        }

        private void Save()
        {
            Name = Request.Form.GetString("name");
            WebConfigLayoutId = Request.Form.GetInt32("webconfiglayoutid");

            // A missing tabids field yields one empty segment, so no tabs are created; empty
            // segments are skipped below.
            var tablist = Request.Form.GetString("tabids", string.Empty).Split(';');

            var weblayoutDao = this.CreateDao<WebConfigLayoutDao>();
            // The deletes and inserts run in one transaction, so a save that fails keeps the
            // layout as it was.
            using (var transaction = this.BeginTransaction())
            {
                // Items are deleted before their tabs, and both are deleted before any insert, so
                // the posted form fully replaces the stored layout.
                weblayoutDao.DeleteTabItem(WebConfigLayoutId);
                weblayoutDao.DeleteTab(WebConfigLayoutId);

                for (var i = 0; i < tablist.Length; i++)
                {
                    if (string.IsNullOrEmpty(tablist[i]))
                    {
                        continue;
                    }

                    var textArray = Request.Form.GetArray("tabtext_" + tablist[i]);
                    // The tabtext field must hold at least two values, text group id first and
                    // text id second; both are parsed with the current culture.
                    var textGroupId = Convert.ToInt32(textArray[0], CultureInfo.CurrentCulture);
                    var textId = Convert.ToInt32(textArray[1], CultureInfo.CurrentCulture);

                    // Tab ids come from the position in tabids, not from the posted ids, and a
                    // skipped empty segment still uses up a number: "a;;b" gives tabs 1 and 3.
                    weblayoutDao.CreateTab(new WebConfigTab { WebConfigLayoutId = WebConfigLayoutId, WebConfigTabId = i + 1, TextGroupId = textGroupId, TextId = textId });

                    var tabitems = Request.Form.GetString("tab_" + tablist[i]);
                    if (!string.IsNullOrEmpty(tabitems))
                    {
                        var itemList = tabitems.Split(';');
                        for (var j = 0; j < itemList.Length; j++)
                        {
                            // An item with no matching param field is stored under the name
                            // "Empty"; item ids are the 1-based position in the tab's list.
                            var paramName = Request.Form.GetString("param_" + tablist[i] + "_" + itemList[j], "Empty");
                            weblayoutDao.CreateTabItem(new WebConfigTabItem { WebConfigLayoutId = WebConfigLayoutId, WebConfigTabId = i + 1, WebConfigTabItemId = j + 1, Name = paramName });
                        }
                    }
                }

                transaction.Commit();
            }
        }

        protected void WriteScript()
        {
            using (var json = new JsonWriter(Response.Output) { EmitRootAsVar = true })
            {
                json.Write("UWD_TABLE_HEADLINE", TableHeadline);

                json.Write("editable", Editable);

                const string tabSql = "SELECT tabid, textgroupid, textid FROM portal_webconfig_tab WHERE webconfiglayoutid = ? ORDER BY tabid";
                using (var recSetTab = this.ExecuteQuery(tabSql, WebConfigLayoutId))
                {
                    var index = 0;

                    json.WriteArrayStart("tabs");

                    while (!recSetTab.EOF)
                    {

                        // A null text id reads as -1, which makes GetDefaultValue return an empty
                        // string without a query.
                        var textGroupId = recSetTab.GetInt("textgroupid", -1);
                        var textId = recSetTab.GetInt("textid", -1);
                        var tabId = recSetTab.GetInt("tabid");

                        json.WriteElementStart("tab");
                        json.Write("tabId", tabId);

                        json.WriteArrayStart("text");
                        json.Write("textGroupId", textGroupId);
                        json.Write("textId", textId);
                        // This runs one text query per tab, and the entry query below runs once
                        // per tab as well.
                        json.Write("text", GetDefaultValue(textGroupId, textId));
                        json.WriteArrayEnd();

                        using (var recSetNames = this.ExecuteQuery("SELECT name FROM portal_webconfig_tabentry WHERE webconfiglayoutid = ? AND tabid = ? ORDER BY fieldnr", WebConfigLayoutId, tabId))
                        {
                            json.WriteArrayStart("names");
                            while (!recSetNames.EOF)
                            {
                                json.Write(recSetNames.GetString("name"));
                                recSetNames.MoveNext();
                            }
                            json.WriteArrayEnd();
                        }

                        json.WriteElementEnd();
                        index++;
                        recSetTab.MoveNext();
                    }

                    json.WriteArrayEnd();
                }

                var configClause = this.GetConfigInClause();
                // Sorting by name puts the rows for one parameter next to each other, with the
                // highest configid and vertical first, so the first row of each name supplies its
                // TypeName.
                const string paramsSql = "SELECT portal_webconfig.name, portal_webconfig_type.name As TypeName FROM portal_webconfig, portal_webconfig_type WHERE portal_webconfig.webconfigtypeid = portal_webconfig_type.webconfigtypeid AND (verticalid = 0 OR verticalid = ?) AND configid IN " + "{0}" + " ORDER BY portal_webconfig.name, configid DESC, verticalid DESC";
                using (var recSet = this.ExecuteQuery(String.Format(CultureInfo.InvariantCulture, paramsSql, configClause), this.VerticalId))
                {
                    var previousName = string.Empty;

                    json.WriteArrayStart("params");
                    while (!recSet.EOF)
                    {
                        var name = recSet.GetString("name");

                        // Only the first row of each run of equal names is written, so later rows
                        // from lower configs or verticalid 0 are dropped.
                        if (previousName != name)
                        {
                            json.WriteElementStart("element");
                            json.Write("name", name);
                            json.Write("typeName", recSet.GetString("TypeName"));
                            json.WriteElementEnd();

                            previousName = name;
                        }

                        recSet.MoveNext();
                    }
                    json.WriteArrayEnd();

                    // Reset to the first record
                    recSet.MoveFirst();

                    var index = 0;
                    previousName = string.Empty;

                    json.WriteElementStart("paramindex");
                    while (!recSet.EOF)
                    {
                        var name = recSet.GetString("name");

                        if (previousName != name)
                        {
                            // Both passes skip the same duplicate rows, so the index matches the
                            // position in the params array: rows A, A, B give params [A, B] and
                            // paramindex {A: 0, B: 1}.
                            json.Write(name, index); // paramindex["name"] = index;
                            index++;
                            previousName = name;
                        }

                        recSet.MoveNext();
                    }
                    json.WriteElementEnd();
                }
            }
        }

        /// <summary>
        /// Looks up the default text for a text group and text id; it returns an empty string when
        /// either id is negative or when no row is found.
        /// </summary>
        private string GetDefaultValue(int textGroupId, int textId)
        {
            if (textGroupId < 0 || textId < 0)
            {
                return string.Empty;
            }

            using (var recSet = this.ExecuteQuery("SELECT default_text FROM portal_textfromid WHERE textgroupid = ? AND nr = ?", textGroupId, textId))
            {
                return recSet.EOF ? string.Empty : recSet.GetString("default_text");
            }
        }
    }
}
