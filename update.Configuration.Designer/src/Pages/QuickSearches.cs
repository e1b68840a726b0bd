/*
 * Maintains a single quick-search definition per page request, made of an ordered list of
 * table/field entries. On POST, OnLoad applies the posted mode: it saves the entries through
 * QuickSearchDao, deletes the current definition, or copies it into the current configuration.
 * When no id is left, it looks the definition up across the configuration hierarchy. OnLoad sets
 * QuickSearchId and _writAble, and WriteScripts relies on both when it writes the entries and page
 * state as JSON, so OnLoad must run first. GetText resolves each entry's display text.
 */
using System;
using System.Globalization;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Designer.Data;
using update.Configuration.Entities;
using update.Web.Base.Channels.FeedWriters;
using QuickSearch = update.Configuration.Entities.QuickSearch;
using QuickSearchEntry = update.Configuration.Entities.QuickSearchEntry;

namespace update.Configuration.Designer.Pages
{
    using u8 = update.Web.Base;

    public class QuickSearches : DesignerPage
    {
        /// <summary>
        /// Id of the quick search shown and edited; -1 means none is loaded.
        /// </summary>
        protected int QuickSearchId { get; private set; }

        /// <summary>
        /// True only when the loaded quick search belongs to the current ConfigId. WriteScripts
        /// sends it to the page as "writeable".
        /// </summary>
        private bool _writAble;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // special: read/writ ablity is calculated here in order to avoid
            //          WriteScripts to being called befor this call
            int realConfigId = -1;
            if (this.Request.ServerVariables["REQUEST_METHOD"] == "POST")
            {
                string mode = this.Request.Form.GetString("mode");
                // Id posted back by the page, which WriteScripts wrote out as "quicksearchid"; a
                // negative value on Save makes the DAO create a new record.
                QuickSearchId = this.Request.Form.GetInt32("quicksearchid");
                var dao = this.CreateDao<QuickSearchDao>();

                if (mode == "Save")
                {
                    // special keep real ConfigId for check read/write access
                    realConfigId = ConfigId;
                    _writAble = true;    // we do readonly check before save here, to get required dao-errors in a clean tree

                    // Number of entries the page posted. Entry i arrives as the array field
                    // "quicksearch" + i and the optional field "menu_" + i.
                    int quickSearchCount = this.Request.Form.GetInt32("quicksearchcount");

                    var quickSearch = new QuickSearch
                    {
                        ConfigId = ConfigId,
                        VerticalId = VerticalId,
                        Id = QuickSearchId,
                        Entries = EntityCollection.Create<QuickSearchEntry>()
                    };

                    for (var i = 0; i < quickSearchCount; i++)
                    {
                        // Positional layout: 0 table id, 1 field id, 2 flags, 3 text group id, 4
                        // text id. A value that is not numeric makes Convert.ToInt32 throw
                        // FormatException.
                        var data = this.Request.Form.GetArray("quicksearch" + i);
                        int textGroupId = Convert.ToInt32(data[3], CultureInfo.CurrentCulture);
                        int textId = Convert.ToInt32(data[4], CultureInfo.CurrentCulture);
                        // Both ids are cleared together, so a half-set text reference is never
                        // stored; for example group 3 with text -1 becomes MinValue/MinValue,
                        // which WriteScripts and GetText treat as no text.
                        if (textGroupId == -1 || textId == -1)
                        {
                            textGroupId = Int32.MinValue;
                            textId = Int32.MinValue;
                        }
                        var menuName = this.Request.Form.GetString("menu_" + i, null);

                        var entry = new QuickSearchEntry
                        {
                            QuickSearchId = QuickSearchId,
                            QuickSearchEntryId = i + 1,
                            TableId = Convert.ToInt32(data[0], CultureInfo.CurrentCulture),
                            FieldId = Convert.ToInt32(data[1], CultureInfo.CurrentCulture),
                            Flags = Convert.ToInt32(data[2], CultureInfo.CurrentCulture),
                            TextGroupId = textGroupId,
                            TextId = textId,
                            MenuName = menuName
                        };
                        quickSearch.Entries.Add(entry);
                    }
                    // A negative id creates a new record, and the id the DAO assigns replaces
                    // QuickSearchId so the page reloads on it; otherwise the existing record and
                    // its entries are updated.
                    if (quickSearch.Id < 0)
                        QuickSearchId = dao.Create(quickSearch).Id;
                    else
                        dao.Update(quickSearch);
                }
                else if (mode == "Delete")
                {
                    dao.Delete(QuickSearchId);
                    // Resetting to -1 triggers the hierarchy lookup below, so after a delete the
                    // page shows whichever definition the configuration hierarchy still provides.
                    QuickSearchId = -1;
                }
                else if (mode == "Copy")
                {
                    // If the DAO returns null, QuickSearchId keeps the posted id.
                    var newQs = dao.Copy(ConfigAndVertical, QuickSearchId);
                    if (newQs != null)
                        QuickSearchId = newQs.Id;

                    // special keep real ConfigId for check read/write access
                    realConfigId = ConfigId;
                    _writAble = true;
                }
            }
            else
                QuickSearchId = -1;

            // Reached on GET, after a delete, or when a POST left the id at -1.
            if (QuickSearchId == -1)
            {
                // Rows come back with the highest configid first, and only the first row is read,
                // so the definition with the highest configid in the hierarchy wins. Its config id
                // is kept to decide write access.
                using (var rs = this.ExecuteQuery("SELECT quicksearchid, configid FROM portal_quicksearch " +
                        "WHERE verticalid = ? AND configid IN " + GetConfigInClause() + " ORDER BY configid DESC", Array(VerticalId)))
                {
                    if (rs.EOF)
                    {
                        QuickSearchId = -1;
                        realConfigId = ConfigId;
                    }
                    else
                    {
                        QuickSearchId = rs.GetInt("quicksearchid");
                        realConfigId = rs.GetInt("configid");
                    }
                }
            }

            // Overrides the values set in the POST branches. A definition inherited from another
            // configuration is shown read-only.
            _writAble = ConfigId == realConfigId;
            PageTitle = "Quick Search";
            // The package context gets the owning config id, which can differ from the page's
            // ConfigId.
            PackageContext = new PackageContext { UnitType = UnitType.QuickSearch, Name = "QuickSearch", ConfigId = realConfigId };
        }

        protected void WriteScripts()
        {
            // Every value is written to the response output as JSON, so this must run after OnLoad
            // has set QuickSearchId and _writAble.
            using (var writer = new JsonWriter(Response.Output) { EmitRootAsVar = true })
            {
                // With no quick search, the "quicksearcharray" member is not written at all, but
                // the four page-state values below still are.
                if (QuickSearchId > -1)
                {
                    // read quicksearch array
                    using (var rs = this.ExecuteQuery(
                        "SELECT portal_quicksearch_entry.tableid, " +
                        "portal_quicksearch_entry.fieldid, " +
                        "portal_quicksearch_entry.flags, " +
                        "portal_quicksearch_entry.textgroupid, " +
                        "portal_quicksearch_entry.textid, " +
                        "portal_table.og, " +
                        "portal_table.tablename, " +
                        "portal_field.fieldname, " +
                        "portal_field.type, " +
                        "portal_quicksearch_entry.menuname, " +
                        "processid " +
                        "FROM portal_quicksearch_entry, portal_table, portal_field " +
                        "WHERE portal_quicksearch_entry.quicksearchid = ? " +
                        "AND portal_quicksearch_entry.tableid = portal_table.tableid " +
                        "AND portal_table.tableid = portal_field.tableid " +
                        "AND portal_quicksearch_entry.fieldid = portal_field.fieldid " +
                        "ORDER by portal_quicksearch_entry.nr", Array(QuickSearchId)))
                    {
                        // Rows are ordered by the entry's nr column. The inner joins on table and
                        // field leave out any entry whose table or field is missing.
                        writer.WriteArrayStart("quicksearcharray");
                        while (!rs.EOF)
                        {
                            var textGroupId = rs.GetInt("textgroupid", Int32.MinValue);
                            var textId = rs.GetInt("textid", Int32.MinValue);
                            // Applies the same rule as saving: if either id is negative or null,
                            // both become MinValue, so GetText returns an empty string for it.
                            if (textGroupId < 0 || textId < 0)
                            {
                                textGroupId = Int32.MinValue;
                                textId = Int32.MinValue;
                            }
                            writer.WriteElementStart("element");
                            writer.Write("tableId", rs.GetInt("tableid"));
                            writer.Write("fieldId", rs.GetInt("fieldid"));
                            writer.Write("flags", rs.GetInt("flags"));
                            // Single quotes are backslash-escaped. The table label has the og
                            // column appended, for example "orders" with og "x" becomes "orders
                            // (x)".
                            writer.Write("tableName", rs.GetString("tablename", string.Empty).Replace("'", "\\'") + " (" + rs.GetString("og") + ")");
                            writer.Write("fieldName", rs.GetString("fieldname", string.Empty).Replace("'", "\\'"));
                            writer.Write("textGroupId", textGroupId);
                            writer.Write("textId", textId);
                            writer.Write("text", GetText(textGroupId, textId).Replace("'", "\\'"));
                            // menuName may be null; processId falls back to -1 when the column is
                            // null.
                            writer.Write("menuName", rs.GetString("menuname", null));
                            writer.Write("processId", rs.GetInt("processid", -1));
                            writer.WriteElementEnd();
                            rs.MoveNext();
                        }
                        writer.WriteArrayEnd();
                    }
                }
                // State written after the array is sent whether or not entries exist.
                writer.Write("writeable", _writAble);
                writer.Write("configid", ConfigId);
                writer.Write("verticalid", VerticalId);
                writer.Write("quicksearchid", QuickSearchId);
            }
        }

        /// <summary>
        /// Looks up default_text for a text group/number pair. Returns an empty string when either
        /// id is negative or when no row matches.
        /// </summary>
        private string GetText(int textGroupId, int textId)
        {
            string textValue;

            if (textGroupId < 0 || textId < 0)
                textValue = string.Empty;
            else
            {
                using (var rs = this.ExecuteQuery("SELECT default_text FROM portal_textfromid WHERE textgroupid = ? AND nr = ?",
                                                  Array(textGroupId, textId)))
                {
                    textValue = !rs.EOF ? rs.GetString("default_text") : string.Empty;
                }
            }
            return textValue;
        }
    }
}
