/*
 * Serves a designer page for a single document group. A GET request resolves the group from an id
 * or name in the query string, while a POST first saves the submitted formats and then reloads the
 * same group. OnLoad fills the page properties and _tableId, which WriteScripts later uses to emit
 * the table's fields, the group's formats with their fields and per-language format names, and the
 * language list as one JSON variable. Save rewrites every format of the group in one transaction,
 * but only when the group belongs to the page's ConfigId, the same rule Editable reports.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Configuration.Entities;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
    public partial class DocumentGroup : DesignerPage
    {
        /// <summary>
        /// Field preselected in the field picker: the posted "fieldselect" value after a save, 0 on
        /// GET.
        /// </summary>
        int _addFieldValue;
        /// <summary>
        /// Table of the group, set by OnLoad and read by WriteScripts, so OnLoad must run first; it
        /// stays 0 when the group is not found.
        /// </summary>
        int _tableId;

        #region  Properties

        /// <summary>
        /// -1 when no group matches the requested id or name.
        /// </summary>
        protected int DocGroupId { get; private set; }

        protected string Description { get; private set; }

        /// <summary>
        /// True only when the group's configid equals the page's ConfigId; a missing group reads as
        /// configId 0, so it is false unless ConfigId is 0.
        /// </summary>
        protected bool Editable { get; private set; }

        protected string TableLabel { get; private set; }

        

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            string name = null;
            // Save sets DocGroupId from the form, so the query below re-reads the group just
            // saved; name stays null and the by-name lookup is skipped.
            if (Request.HttpMethod == "POST")
            {
                Save();
                _addFieldValue = Request.Form.GetInt32("fieldselect", 0);
            }
            else
            {
                // The id defaults to -1, and a non-empty name replaces it below.
                DocGroupId = Request.QueryString.GetInt32("id", -1);
                name = Request.QueryString.GetString("name");
                _addFieldValue = 0;
            }

            string configInClause = GetConfigInClause();
            RecordSet rs;
            // Only groups of the current vertical or vertical 0 inside the configs from
            // GetConfigInClause qualify; ORDER BY configid DESC takes the highest configid, e.g.
            // if configs 3 and 7 both define the name, the group of config 7 is used.
            if (!string.IsNullOrEmpty(name))
            {
                rs = this.ExecuteQuery("SELECT docgroupid FROM portal_docs_group WHERE name = ? AND (verticalid = ? OR verticalid = 0) AND configid IN " +
                                       configInClause + " ORDER BY configid DESC", Array(name, VerticalId));
                // No match gives -1, for which the next query returns nothing.
                DocGroupId = rs.EOF ? -1 : rs.GetInt("docgroupid");
            }

            int configId = 0;
            // The join to portal_table supplies the table id and the label parts, e.g. tablename
            // "Orders" and og "X" give "Orders (X)".
            rs =
                this.ExecuteQuery(
                    "SELECT configid, name, portal_docs_group.tableid, description, og, tablename FROM portal_docs_group, portal_table WHERE docgroupid = ? AND portal_docs_group.tableid = portal_table.tableid",
                    Array(DocGroupId));
            if (!rs.EOF)
            {
                configId = rs.GetInt("configid");
                name = rs.GetString("name");
                Description = rs.GetString("description", string.Empty);
                _tableId = rs.GetInt("tableid");
                TableLabel = rs.GetString("tablename") + " (" + rs.GetString("og") + ")";
            }
            else
            {
                // An unknown id is normalized to -1; name keeps the requested value (null on
                // POST), so the title still shows it.
                DocGroupId = -1;
            }
            Editable = (configId == ConfigId);

            PageTitle = "Document-Group '" + name + "'";

            PackageContext = new PackageContext
            {
                UnitType = UnitType.DocumentGroup,
                Name = name,
                ConfigId = configId
            };
        }
     

        /// <summary>
        /// Each field is keyed by its fieldid string and labelled with its unique id, e.g. field 12
        /// "Title" with uniquefieldid 4005 becomes "12": "Title (4005)".
        /// </summary>
        protected void WriteScripts()
        {
            var w = new JsonWriter(Response.Output);
            w.EmitRootAsVar = true;
            using (w)
            {
                w.Write("configId", ConfigId);
                w.Write("verticalId", VerticalId);
                w.Write("addfield_value", _addFieldValue);
                w.Write("m_editable", Editable);


                RecordSet rs;
                rs =
                    this.ExecuteQuery(
                        "SELECT fieldname, fieldid, uniquefieldid FROM portal_field WHERE tableid = ? ORDER BY fieldid",
                        Array(_tableId));
                w.WriteElementStart("fields");
                while (!rs.EOF)
                {
                    var fieldId = rs.GetInt("fieldid");
                    var fieldName = rs.GetString("fieldname") + " (" +
                                    Convert.ToString(rs.GetInt("uniquefieldid"), CultureInfo.CurrentCulture) + ")";
                    w.Write(Convert.ToString(fieldId, CultureInfo.CurrentCulture), fieldName);
                    rs.MoveNext();
                }
                w.WriteElementEnd();

                rs =
                    this.ExecuteQuery(
                        "SELECT formatname, textgroupid, textid, nr, flags FROM portal_docs WHERE docgroupid = ? ORDER BY nr",
                        Array(DocGroupId));
                // Each format is a positional array: name, default text, textgroupid, textid, a
                // constant 0, its fields, its crmFormats and flags, in the order written below.
                w.WriteArrayStart("formats");
                while (!rs.EOF)
                {
                    // A missing text reference reads as -1; the default text is fetched only when
                    // both ids are non-negative, otherwise an empty string is written.
                    var textGroupId = rs.GetInt("textgroupid", -1);
                    var textId = rs.GetInt("textid", -1);
                    string nameDefaultText = textGroupId >= 0 && textId >= 0
                        ? GetDefaultTextFromGroupId(textGroupId, textId)
                        : null;
                    var nrDoc = rs.GetInt("nr");
                    var flags = rs.GetInt("flags", 0);


                    w.WriteArrayStart("format");
                    w.Write(rs.GetString("formatname", string.Empty).Trim());
                    w.Write(nameDefaultText ?? string.Empty);
                    w.Write(textGroupId);
                    w.Write(textId);
                    w.Write(0);

                    w.WriteArrayStart("fields");
                    // Fields and per-language formats are matched by the format's nr, costing two
                    // extra queries per format.
                    RecordSet rs2 =
                        this.ExecuteQuery(
                            "SELECT fieldid FROM portal_docs_fields WHERE docgroupid = ? AND docnr = ? ORDER BY nr",
                            Array(DocGroupId, nrDoc));
                    while (!rs2.EOF)
                    {
                        w.Write(rs2.GetIntAsString("fieldid"));
                        rs2.MoveNext();
                    }
                    w.WriteArrayEnd();

                    w.WriteArrayStart("crmFormats");
                    rs2 =
                        this.ExecuteQuery(
                            "SELECT langid, mmformatname FROM portal_docs_formats WHERE docgroupid = ? AND nr = ? ORDER BY langid",
                            Array(DocGroupId, nrDoc));
                    while (!rs2.EOF)
                    {
                        // Each crmFormat is a pair of language id and format name.
                        w.WriteArrayStart("crmFormat");
                        w.Write(rs2.GetIntAsString("langid"));
                        w.Write(rs2.GetString("mmformatname"));
                        w.WriteArrayEnd();
                        rs2.MoveNext();
                    }
                    w.WriteArrayEnd();

                    w.Write(flags);

                    w.WriteArrayEnd();
                    rs.MoveNext();
                }
                w.WriteArrayEnd();

                // Languages are keyed by langid string, each as [name, export2file], with
                // export2file defaulting to 0.
                w.WriteElementStart("languages");
                rs = this.ExecuteQuery("SELECT langid, name, export2file FROM portal_language ORDER BY langid", Array());
                while (!rs.EOF)
                {
                    w.WriteArrayStart(rs.GetIntAsString("langid"));
                    w.Write(rs.GetString("name"));
                    w.Write(rs.GetIntAsString("export2file", 0));
                    w.WriteArrayEnd();
                    rs.MoveNext();
                }
                w.WriteElementEnd();
                w.Close();
            }
        }

        private void Save()
        {
            DocGroupId = Request.Form.GetInt32("docgroupid");
            Description = Request.Form.GetString("description");
            // A whitespace-only description is stored as NULL.
            if (string.IsNullOrWhiteSpace(Description))
            {
                Description = null;
            }

            // formatinfo is a ';'-separated list of keys, one per format in save order; each key
            // suffixes the format's form fields, e.g. key "a" reads "formatname_a", "fields_a" and
            // "langformat_a_<langid>".
            string formats = Request.Form.GetString("formatinfo");
            string[] nrs = !string.IsNullOrEmpty(formats) ? formats.Split(';') : new string[0];

            // Only a group of the page's own config may be saved; others are read-only.
            RecordSet owner = this.ExecuteQuery("SELECT configid FROM portal_docs_group WHERE docgroupid = ?",
                Array(DocGroupId));
            // Nothing is reported in that case; OnLoad then shows the stored state.
            if (owner.EOF || owner.GetInt("configid") != ConfigId)
            {
                return;
            }

            // Child rows are deleted before portal_docs, and every row is rewritten from the form,
            // so formats absent from formatinfo disappear; the transaction is committed only after
            // all inserts.
            using (IDatabaseTransaction trans = BeginTransaction())
            {
                this.ExecuteStatement("UPDATE portal_docs_group SET description = ? WHERE docgroupid = ?",
                    Array(Description, DocGroupId));
                this.ExecuteStatement("DELETE FROM portal_docs_fields WHERE docgroupid = ?",
                    Array(DocGroupId));
                this.ExecuteStatement("DELETE FROM portal_docs_formats WHERE docgroupid = ?",
                    Array(DocGroupId));
                this.ExecuteStatement("DELETE FROM portal_docs WHERE docgroupid = ?",
                    Array(DocGroupId));


                // Loaded once so every format checks a "langformat" field for each language.
                int[] langids;
                {
                    RecordSet rs = this.ExecuteQuery("SELECT langid FROM portal_language ORDER BY langid", Array());
                    if (!rs.EOF)
                    {
                        // Sized by RecordCount; the loop fills one slot per row.
                        langids = new int[rs.RecordCount];
                        int index = 0;
                        while (!rs.EOF)
                        {
                            langids[index] = rs.GetInt("langid");
                            index++;
                            rs.MoveNext();
                        }
                    }
                    else
                    {
                        langids = new int[0];
                    }
                }

                for (int i = 0; i < nrs.Length; i++)
                {
                    var textGroupUid = Request.Form.GetString("textgroupid_" + nrs[i]);
                    var textUid = Request.Form.GetString("textid_" + nrs[i]);
                    string name = Request.Form.GetString("formatname_" + nrs[i]);
                    string fields = Request.Form.GetString("fields_" + nrs[i]);
                    // The ';'-separated field ids are converted to int only at insert; an empty
                    // value adds no field rows.
                    object[] fieldUids = !string.IsNullOrEmpty(fields) ? fields.Split(';') : Array();
                    int flags = Request.Form.GetInt32("flags_" + nrs[i]);
                    // An empty name is stored as NULL.
                    if (string.IsNullOrEmpty(name))
                    {
                        name = null;
                    }
                    // Without a posted text reference, a non-empty "text_<key>" becomes a new text
                    // in this config's PORTAL_DOCUMENTLABELS group, which is created when
                    // GetTextGroupId returns -1; an empty text leaves both ids NULL.
                    if (string.IsNullOrEmpty(textGroupUid) || string.IsNullOrEmpty(textUid))
                    {
                        string text = Request.Form.GetString("text_" + nrs[i]);
                        if (string.IsNullOrEmpty(text))
                        {
                            textGroupUid = null;
                            textUid = null;
                        }
                        else
                        {
                            var dao = CreateDao<TextGroupDao>();
                            textGroupUid = Convert.ToString(dao.GetTextGroupId(0, ConfigId, "PORTAL_DOCUMENTLABELS"), CultureInfo.CurrentCulture);
                            if (Convert.ToInt32(textGroupUid, CultureInfo.CurrentCulture) == -1)
                            {
                                textGroupUid = Convert.ToString(dao.Create("PORTAL_DOCUMENTLABELS", ConfigId, 0), CultureInfo.CurrentCulture);
                            }
                            // The group id and Nr returned by CreateText are what gets stored.
                            TextUid uid = CreateText(Convert.ToInt32(textGroupUid, CultureInfo.CurrentCulture), text, text);
                            textGroupUid = Convert.ToString(uid.TextGroupId, CultureInfo.CurrentCulture);
                            textUid = Convert.ToString(uid.Nr, CultureInfo.CurrentCulture);
                        }
                    }





                    // nr is the position i+1, so formats are renumbered 1, 2, 3… in formatinfo
                    // order whatever their earlier numbers were.
                    this.ExecuteStatement("INSERT INTO portal_docs (docgroupid, nr, formatname, textgroupid, textid, flags) VALUES (?,?,?,?,?,?)",
                        Array(DocGroupId, i + 1, name, textGroupUid, textUid, flags));

                    for (int j = 0; j < fieldUids.Length; j++)
                    {
                        // Field nr j+1 keeps the posted order, which WriteScripts reads back with
                        // ORDER BY nr.
                        this.ExecuteStatement("INSERT INTO portal_docs_fields (docgroupid, docnr, nr, fieldid) VALUES (?,?,?,?)",
                            Array(DocGroupId, i + 1, j + 1, Convert.ToInt32(fieldUids[j], CultureInfo.CurrentCulture)));
                    }

                    foreach (var langid in langids)
                    {
                        string langFormat = Request.Form.GetString("langformat_" + nrs[i] + "_" + Convert.ToString(langid, CultureInfo.CurrentCulture));
                        // Only languages with a non-empty posted format name get a row.
                        if (!string.IsNullOrEmpty(langFormat))
                        {
                            this.ExecuteStatement("INSERT INTO portal_docs_formats (docgroupid, nr,  langid, mmformatname) VALUES (?,?,?,?)",
                                Array(DocGroupId, i + 1, langid, langFormat));
                        }
                    }
                }
                trans.Commit();
            }
        }
    }
}
