/*
 * Edits the singular and plural display names of info areas for the current vertical and
 * configuration. On POST, OnLoad runs Save, which in one transaction deletes this configuration's
 * portal_infoareas rows and reinserts one per posted info area, creating or updating the
 * portal_text and portal_textgroup_entry rows that hold the names. WriteScripts then writes two
 * JavaScript arrays: infoareas from portal_table and defs from portal_infoareas across the
 * configuration IN clause, plus index constants for their columns. ReadInfoAreaTextGroupId and
 * AddInfoAreaText cache the text group id and the next entry number in properties for the rest of
 * the request.
 */
namespace update.Configuration.Designer.Pages
{
    using System;
    using System.Globalization;
    using update.Configuration.Data;
    using update.Configuration.Designer.Data;

    public class InfoAreaNames : DesignerPage
    {
        /// <summary>
        /// -1 means not yet looked up; ReadInfoAreaTextGroupId fills it once and reuses it.
        /// </summary>
        protected int LocalTextGroupId { get; private set; }

        protected string TextGroupName { get; private set; }

        /// <summary>
        /// Next free nr in the text group; -1 until AddInfoAreaText first reads the highest nr.
        /// </summary>
        protected int NextId { get; private set; }

        protected string ConfigName { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // These -1 values are set before Save runs, because the helper methods treat -1 as not
            // loaded yet.
            LocalTextGroupId = -1;
            TextGroupName = "net_infoareas_names";
            NextId = -1;

            if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
            {
                Save();
            }

            using (var rs = this.ExecuteQuery("SELECT name FROM portal_config WHERE configid = ?", ConfigId))
            {
                // ConfigName is empty when no portal_config row matches.
                ConfigName = rs.EOF ? string.Empty : rs.GetString("name");
            }
        }

        private void Save()
        {
            var form = Request.Form;
            // infoarealist holds the info area codes (matched against portal_table.og) to save;
            // each code also names its own addinfo_, text_s and text_p form fields.
            var infoAreaList = form.GetArray("infoarealist");

            using (IDatabaseTransaction tx = BeginTransaction())
            {
                // Removes rows of this vertical and of vertical 0 for this configuration, then
                // reinserts only the posted info areas, so an info area left out of the form loses
                // its names row.
                this.ExecuteStatement("DELETE FROM portal_infoareas WHERE (verticalid = ? OR verticalid = 0) AND configid = ?", VerticalId, ConfigId);

                for (var i = 0; i < infoAreaList.Length; i++)
                {
                    var infoArea = infoAreaList[i];

                    // addinfo_<area> must carry four semicolon-separated integers: singular group,
                    // singular id, plural group, plural id; too few parts or a non-number throws
                    // before Commit is reached.
                    var values = form["addinfo_" + infoArea].Split(';');

                    var singlularTextGroupId = Convert.ToInt32(values[0], CultureInfo.CurrentCulture);
                    var singularTextId = Convert.ToInt32(values[1], CultureInfo.CurrentCulture);

                    var pluralTextGroupId = Convert.ToInt32(values[2], CultureInfo.CurrentCulture);
                    var pluralTextId = Convert.ToInt32(values[3], CultureInfo.CurrentCulture);

                    // -1 in either part means no singular name and the -1 values are stored as
                    // they are. Group -2 means a new text: the info area group is found or created
                    // and a text added. Any other group updates the existing entry. Example:
                    // "-2;0;-1;-1" adds a singular text and stores -1/-1 for plural.
                    if (singlularTextGroupId != -1 && singularTextId != -1)
                    {
                        var text = form["text_s" + infoArea];
                        
                        if (singlularTextGroupId == -2)
                        {
                            singlularTextGroupId = ReadInfoAreaTextGroupId();
                            singularTextId = AddInfoAreaText(singlularTextGroupId, text, "Infoarea-Text (singular): " + text);
                        }
                        else
                        {
                            // Both helpers return an entry number, so singularTextId ends up
                            // holding a nr within the group, not a portal_text id.
                            singularTextId = ModifyInfoAreaText(singlularTextGroupId, singularTextId, text);
                        }
                    }

                    if (pluralTextGroupId != -1 && pluralTextId != -1)
                    {
                        var text = form["text_p" + infoArea];

                        if (pluralTextGroupId == -2)
                        {
                            pluralTextGroupId = ReadInfoAreaTextGroupId();
                            pluralTextId = AddInfoAreaText(pluralTextGroupId, text, "Infoarea-Text (plural): " + text);
                        }
                        else
                        {
                            pluralTextId = ModifyInfoAreaText(pluralTextGroupId, pluralTextId, text);
                        }
                    }

                    int tableId;
                    // Looks up the table id for the info area code, accepting a row in this
                    // vertical or in vertical 0.
                    using (var trs =
                        this.ExecuteQuery("SELECT tableid FROM portal_table WHERE og = ? AND (verticalid = ? OR verticalid = 0)", infoArea, VerticalId))
                    {
                        tableId = trs.GetInt("tableid");
                    }

                    this.ExecuteStatement(
                        "INSERT INTO portal_infoareas (tableid, verticalid, configid, singulartextgroupid, singulartextid, pluraltextgroupid, pluraltextid) VALUES (?,?,?,?,?,?,?)",
                        tableId, VerticalId, ConfigId, singlularTextGroupId, singularTextId, pluralTextGroupId, pluralTextId);
                }

                // Commit happens only after every posted info area has been inserted.
                tx.Commit();
            }
        }

        /// <summary>
        /// Writes plain JavaScript statements, not JSON; the INFO_ and DEFS_ constants give client
        /// code the positions of columns inside each infoareas[i] and defs[i] array.
        /// </summary>
        public void WriteScripts()
        {
            Response.WriteVarArray("infoareas");
            Response.WriteVarArray("defs");

            Response.WriteVar("configid", ConfigId);
            Response.WriteVar("configname", ConfigName);

            Response.WriteVar("INFO_TABLEID", 0);
            Response.WriteVar("INFO_INFOAREA", 1);
            Response.WriteVar("INFO_NAME", 2);
            Response.WriteVar("INFO_VERTICALINFOAREA", 2);

            Response.WriteVar("DEFS_TABLEID", 0);
            Response.WriteVar("DEFS_CONFIGID", 1);
            Response.WriteVar("DEFS_CONFIGNAME", 2);
            Response.WriteVar("DEFS_SINGLEGROUP", 3);
            Response.WriteVar("DEFS_SINGLEID", 4);
            Response.WriteVar("DEFS_SINGLETEXT", 5);
            Response.WriteVar("DEFS_PLURALGROUP", 6);
            Response.WriteVar("DEFS_PLURALID", 7);
            Response.WriteVar("DEFS_PLURALTEXT", 8);
            Response.WriteVar("DEFS_PARENT", 9);

            // The {InfoAreaId} placeholders are resolved by Sql.VerticalSql, which receives the
            // vertical id; the query keeps only rows where that expression is not null and orders
            // by it.
            var sql = Sql.VerticalSql(VerticalId,
                @"SELECT tableid, tablename, og, deleted, {InfoAreaId} as InfoAreaId FROM portal_table WHERE (verticalid = ? OR verticalid = 0) AND NOT {InfoAreaId} IS NULL ORDER BY {InfoAreaId}");

            var rs = this.ExecuteQuery(sql, VerticalId);

            var counter = 0;
            while (!rs.EOF)
            {
                // Each entry is Array(tableid, og, tablename, flag, InfoAreaId); tablename has its
                // single quotes backslash-escaped because it is emitted inside a single-quoted
                // literal.
                Response.Write("infoareas[" + Convert.ToString(counter, CultureInfo.CurrentCulture) +
                               "]=Array(" + rs.GetIntAsString("tableid") + ", '" + rs.GetString("og") + "', '" +
                               rs.GetString("tablename").Replace("'", "\\'") + "',");
                // The flag is true when deleted reads as 0, so it means the table is not deleted.
                Response.Write(rs.GetInt("deleted", 0) == 0 ? "true" : "false");
                Response.Write(", '" + rs.GetString("InfoAreaId"));
                Response.Write("');\n");
                rs.MoveNext();
                counter++;
            }

            // Rows are ordered by tableid and then configid descending, so for one table the
            // highest configid comes first; every row is written, giving one defs entry per table
            // and configuration.
            rs =
                this.ExecuteQuery(
                    "SELECT tableid, portal_infoareas.configid, singulartextgroupid, singulartextid, pluraltextgroupid, pluraltextid, portal_config.name As ConfigName FROM portal_infoareas, portal_config WHERE portal_config.configid = portal_infoareas.configid AND verticalid = ? AND portal_infoareas.configid IN " +
                    GetConfigInClause() + " ORDER BY tableid, portal_infoareas.configid DESC",
                VerticalId);

            counter = 0;

            while (!rs.EOF)
            {
                var tableid = rs.GetInt("tableid");

                // The -1 fallback makes GetText return an empty string for that name.
                var singulartextgroupid = rs.GetInt("singulartextgroupid", -1);
                var singulartextid = rs.GetInt("singulartextid", -1);
                var pluraltextgroupid = rs.GetInt("pluraltextgroupid", -1);
                var pluraltextid = rs.GetInt("pluraltextid", -1);

                var singular = GetText(singulartextgroupid, singulartextid);
                var plural = GetText(pluraltextgroupid, pluraltextid);

                Response.Write("defs[" + Convert.ToString(counter, CultureInfo.CurrentCulture) + "]=");
                counter++;

                // singular and plural are already encoded by GetText; the trailing empty Array()
                // fills the DEFS_PARENT slot at index 9.
                Response.Write("Array (" + Convert.ToString(tableid, CultureInfo.CurrentCulture) + ", " + rs.GetIntAsString("configid") + ", '" + rs.GetString("ConfigName").Replace("'", "\\'") + "', " + Convert.ToString(singulartextgroupid, CultureInfo.CurrentCulture) + ", " + Convert.ToString(singulartextid, CultureInfo.CurrentCulture) + ", '" + singular + "', " + Convert.ToString(pluraltextgroupid, CultureInfo.CurrentCulture) + ", " + Convert.ToString(pluraltextid) + ", '" + plural + "', Array ());\n");

                rs.MoveNext();
            }
        }

        /// <summary>
        /// Returns the id of the group named TextGroupName for this vertical and configuration,
        /// inserting the group on first use. The id is cached in LocalTextGroupId, so later calls
        /// in the same request skip the query.
        /// </summary>
        public int ReadInfoAreaTextGroupId()
        {
            if (LocalTextGroupId == -1)
            {
                using (var rs = this.ExecuteQuery("SELECT textgroupid FROM portal_textgroup WHERE name = ? AND verticalid = ? AND configid = ?", TextGroupName, VerticalId, ConfigId))
                {
                    if (rs.EOF)
                    {
                        // The identity of the new row becomes the cached group id.
                        LocalTextGroupId = this.ExecuteIdentityInsert(
                            "portal_textgroup",
                            "textgroupid",
                            "name, verticalid, configid, description",
                            " VALUES (",
                            "?,?,?,?)",
                            TextGroupName,
                            VerticalId,
                            ConfigId,
                            "Names of the Infoareas");
                    }
                    else
                    {
                        LocalTextGroupId = rs.GetInt("textgroupid");
                    }
                }
            }

            return LocalTextGroupId;
        }

        /// <summary>
        /// Inserts a portal_text row, links it into the group as entry NextId, and returns that
        /// entry number, not the textid. NextId is read once as highest nr + 1 (0 for an empty
        /// group) and is then incremented in memory; the cached value is not keyed by textGroupId.
        /// Example: a highest nr of 7 gives 8 for this call and 9 for the next.
        /// </summary>
        public int AddInfoAreaText(int textGroupId, string text, string meaning)
        {
            var textId = this.ExecuteIdentityInsert(
                "portal_text",
                "textid",
                "meaning, default_text, configid",
                "VALUES (",
                "?,?,?)",
                meaning,
                text,
                ConfigId);

            if (NextId == -1)
            {
                using (
                    var rs =
                        this.ExecuteQuery(
                            "SELECT nr FROM portal_textgroup_entry WHERE textgroupid = ? ORDER BY nr DESC",
                            textGroupId))
                {
                    NextId = rs.EOF ? 0 : rs.GetInt("nr") + 1;
                }
            }

            this.ExecuteStatement(
                "INSERT INTO portal_textgroup_entry (textgroupid, nr, textid, configid) VALUES (?, ?, ?, ?)",
                textGroupId,
                NextId,
                textId,
                ConfigId);

            // The post-increment returns the number just used and leaves NextId ready for the next
            // insert.
            return NextId++;
        }

        /// <summary>
        /// Updates the default text of entry nr in the group and returns nr unchanged; if no such
        /// entry exists, a new text is added and its new entry number is returned instead.
        /// </summary>
        public int ModifyInfoAreaText(int textGroupId, int nr, string text)
        {
            int id;
            using (var rs = this.ExecuteQuery("SELECT textid FROM portal_textgroup_entry WHERE textgroupid = ? AND nr = ?", textGroupId, nr))
            {
                if (rs.EOF)
                {
                    id = AddInfoAreaText(textGroupId, text, "Infoarea-Text " + text);
                }
                else
                {
                    var textId = rs.GetInt("textid");

                    this.ExecuteStatement("UPDATE portal_text SET default_text = ? WHERE textid = ?", text, textId);

                    id = nr;
                }
            }

            return id;
        }

        /// <summary>
        /// textId is used as the entry nr. Returns that entry's trimmed default text, encoded with
        /// JavaScriptStringEncode so it can sit inside a single-quoted script literal; a negative
        /// argument or no matching row gives an empty string.
        /// </summary>
        public string GetText(int textGroupId, int textId)
        {
            string str;

            if (textGroupId >= 0 && textId >= 0)
            {
                using (var rs = this.ExecuteQuery("SELECT default_text FROM portal_textfromid WHERE textgroupid = ? AND nr = ?", textGroupId, textId))
                {
                    if (rs.EOF)
                    {
                        str = string.Empty;
                    }
                    else
                    {
                        str = System.Web.HttpUtility.JavaScriptStringEncode(rs.GetString("default_text", string.Empty).Trim());
                    }
                }
            }
            else
            {
                str = string.Empty;
            }

            return str;
        }
    }
}
