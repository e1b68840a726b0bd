/*
 * Renders a catalog editing page and applies the edits posted back from it. OnLoad sets KatNr from
 * the form on a POST or from the query string otherwise. On a POST it applies the chosen move,
 * delete or edit to each listed catalog value through one CatalogDao, stores the sync mode, and
 * may then delete the catalog or unused values. WriteScripts uses the KatNr set by OnLoad to write
 * JavaScript assignments built from database queries. With KatNr zero it describes every catalog
 * with counts; otherwise it describes one catalog's values, parents, child counts, configs and
 * usages, handing the sorted usage rows to WriteUsages.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using update.Configuration.Dao;
using update.Configuration.Designer.Data;
using update.Configuration.Entities;
using update.Lib.Web.Json;
using update.Configuration.Data;

namespace update.Configuration.Designer.Pages {
    /// <summary>
    /// A designer page whose behaviour depends on the sign of KatNr. Zero lists all catalogs, a
    /// positive number edits one catalog, and a negative number edits a fixed catalog.
    /// </summary>
    public class Catalogs : DesignerPage {
        /// <summary>
        /// Set only in OnLoad and read by WriteScripts, so OnLoad must run first. A negative value
        /// is a fixed catalog, whose title shows the number without its sign.
        /// </summary>
        protected int KatNr { get; private set; }

        /// <summary>
        /// Row actions run first, then the catalog-wide Mode action, then the title. A delete
        /// requested with Mode therefore runs after the same post's row edits have been saved.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            string sMode = null;
            // The same DAO instance serves every row action and the catalog-wide action in this
            // request.
            CatalogDao catDao = CreateDao<CatalogDao>();

            if (Request.ServerVariables["REQUEST_METHOD"] == "POST") {
                KatNr = Request.Form.GetInt32("KatNr");
                // The index i counts every split entry, empty ones included, and names each row's
                // form fields. For "12;;15", id 12 reads sel_0 and id 15 reads sel_2, so empty
                // entries still consume an index.
                string[] values = Request.Form["catvalids"].Split(';');
                for (int i = 0; i < values.Length; i++) {
                    if (string.IsNullOrEmpty(values[i])) {
                        continue;
                    }
                    // A non-numeric entry makes Convert.ToInt32 throw, so rows after it are not
                    // processed. Changes already made for earlier rows are kept.
                    int iCatValId = Convert.ToInt32(values[i], CultureInfo.CurrentCulture);

                    // Any mode other than move, del or edit leaves the value unchanged. sMode is
                    // overwritten after the loop, so a row's mode never reaches the catalog-wide
                    // checks.
                    sMode = Request.Form.GetString("sel_" + Convert.ToString(i, CultureInfo.CurrentCulture));
                    if (sMode == "move") {
                        // The destination id comes from the row's own selMove_i field, using the
                        // same index i as sel_i.
                        int iDestCatValId = Request.Form.GetInt32("selMove_" + Convert.ToString(i, CultureInfo.CurrentCulture));
                        catDao.MoveValue(iCatValId, iDestCatValId);
                    } else if (sMode == "del") {
                        catDao.DeleteValue(iCatValId);
                    } else if (sMode == "edit") {
                        // The form fallbacks apply when fields are absent: a single space for the
                        // default text, tenant 0, and null display text. The external key starts
                        // out null.
                        CatalogValue catVal = new CatalogValue {
                            Id = iCatValId,
                            DefaultText = Request.Form.GetString("defaulttext_" + Convert.ToString(i, CultureInfo.CurrentCulture), " "),
                            TenantNo = Request.Form.GetInt32("tenantno_" + Convert.ToString(i, CultureInfo.CurrentCulture), 0),
                            ExternalKey = null,
                            Text = Request.Form.GetString("displaytext_" + Convert.ToString(i, CultureInfo.CurrentCulture), null),
                        };

                        // Only catalogs with KatNr zero or above read the external key, trimmed.
                        // Fixed catalogs keep ExternalKey null in the update.
                        if (KatNr >= 0) {
                            catVal.ExternalKey = Request.Form.GetString("extkey_" + Convert.ToString(i, CultureInfo.CurrentCulture), null).Trim();
                        }

                        catDao.UpdateValue(catVal);
                    }
                }
                // The sync mode is saved for KatNr zero or above, defaulting to 0 when the field
                // is absent. Negative (fixed) catalogs skip it.
                if (KatNr >= 0) {
                    int syncMode = Request.Form.GetInt32("syncmode", 0);
                    catDao.UpdateSyncMode(ConfigAndVertical, KatNr, syncMode);
                }
                // The catalog-wide action comes from the Mode field, read only after all row
                // actions have run.
                sMode = Request.Form["Mode"];
            } else {
                // On a GET sMode stays null, so neither delete branch below can run.
                KatNr = Request.QueryString.GetInt32("KatNr");
            }
            // DeleteCatalog removes the catalog identified by KatNr and ConfigAndVertical.
            // DeleteUnUsed calls DeleteUnused with no catalog argument.
            if (sMode == "DeleteCatalog") {
                catDao.Delete(ConfigAndVertical, KatNr);
            } else if (sMode == "DeleteUnUsed") {
                catDao.DeleteUnused();
            }
            // Example: KatNr -4 gives "Fixed Catalog #4" and KatNr 7 gives "Catalog #7".
            if (KatNr == 0) {
                PageTitle = "Catalogs";
            } else if (KatNr < 0) {
                PageTitle = "Fixed Catalog #" + Convert.ToString(-KatNr, CultureInfo.CurrentCulture);
            } else {
                PageTitle = "Catalog #" + Convert.ToString(KatNr, CultureInfo.CurrentCulture);
            }
        }
    
        /// <summary>
        /// Writes one script statement per CatValId, in the form aUsage[id]['area'] = [{name: ...,
        /// usages: [{id, configid}, ...]}, ...]. Rows must be sorted by CatValId and then name, as
        /// the callers' ORDER BY does. If rows for one id were not adjacent, a later statement
        /// would overwrite the earlier one. Each aUsage[id] array must already exist in the script;
        /// WriteScripts writes those before calling. Example: rows (5,A,1,10), (5,A,2,10),
        /// (5,B,3,11) give aUsage[5]['Query'] = [{name: "A", usages: [{id: 1, configid: 10}, {id:
        /// 2, configid: 10}]}, {name: "B", usages: [{id: 3, configid: 11}]}];
        /// </summary>
        public void WriteUsages(RecordSet rs, string area) {
            string sLastName = string.Empty;
            // -1 marks that no id group is open yet, so the first row writes no closing brackets.
            int iLastCatValId = -1;
            while (!rs.EOF) {
                int iCatValId = Convert.ToInt32(rs["CatValId"].Value, CultureInfo.CurrentCulture);
                string sName = rs.GetString("name");

                if (iLastCatValId != iCatValId) {
                    if (iLastCatValId != -1) {
                        // Closes both the open name group and the previous id's array before
                        // starting the new id.
                        Response.Write("]}];\n");
                    }
                    Response.Write("aUsage[" + Convert.ToString(iCatValId, CultureInfo.CurrentCulture) + "]['" + area + "'] = [");
                    // Resetting the name makes the first row of a new id always open a name group,
                    // even if it shares the previous id's last name.
                    sLastName = string.Empty;
                }

                if (sLastName != sName) {
                    // A name group is closed here only within the same id; a change of id was
                    // already closed above.
                    if (iLastCatValId == iCatValId) {
                        Response.Write("]}, ");
                    }
                    Response.Write("{name: " + JsonConvert.ToQuotedString(sName) + ", usages: [");
                } else {
                    Response.Write(", ");
                }
                Response.Write("{id: " + rs.GetIntAsString("UnitId") + ", configid: " + rs.GetIntAsString("ConfigId") + "}");
                sLastName = sName;
                iLastCatValId = iCatValId;
                rs.MoveNext();
            }
            // Closes the final group. An empty record set writes nothing at all.
            if (iLastCatValId != -1) {
                Response.Write("]}];\n");
            }
        }

        /// <summary>
        /// Emits nKatNr, nVerticalKatNr and aCatalogs, then either the overview counts (KatNr 0) or
        /// one catalog's details, then each catalog's field list. Every later block adds properties
        /// to aCatalogs entries written by the first loop.
        /// </summary>
        public void WriteScripts() {
            RecordSet rs;
            int iParentKatNr = KatNr;

            // The lookup matches the page number against the {KatNr} column passed through
            // Sql.VerticalSql and returns the stored KatNr column. When no row matches, the page
            // number itself is used. The resulting iParentKatNr drives all value and field queries
            // below.
            if (KatNr != 0) {
                rs = this.ExecuteQuery(Sql.VerticalSql(VerticalId, "SELECT KatNr FROM PORTAL_CATALOG WHERE {KatNr} = ? AND (verticalid = ? OR verticalid = 0)"), Array(KatNr, VerticalId));
                iParentKatNr = !rs.EOF ? rs.GetInt("KatNr") : KatNr;
                rs.Close();
            } else {
                iParentKatNr = 0;
            }
            
            // nKatNr receives the resolved stored number and nVerticalKatNr the number the page
            // was opened with; they can differ.
            Response.WriteVar("nKatNr", iParentKatNr);
            Response.WriteVar("nVerticalKatNr", KatNr);
            Response.Write("var aCatalogs = {};\n");

            // With KatNr 0, pass 0 writes positive catalogs in ascending order and pass 1 writes
            // negative ones in descending order. Otherwise only pass 0 runs, with a query for the
            // selected catalog plus any positive catalog named as its parentkatnr.
            for (int i = 0; i <= 1; i++) {
                if (KatNr == 0 || i == 0) {
                    if (KatNr == 0) {
                        if (i == 0) {
                            rs = this.ExecuteQuery(Sql.VerticalSql(VerticalId, "SELECT {KatNr} as VerticalKatNr, KatNr, ParentKatNr, CompleteDate, syncmode FROM portal_catalog WHERE (verticalid = ? OR verticalid = 0) AND {KatNr} > 0 ORDER BY KatNr"), Array(VerticalId));
                        } else {
                            rs = this.ExecuteQuery(Sql.VerticalSql(VerticalId, "SELECT {KatNr} as VerticalKatNr, KatNr, ParentKatNr, CompleteDate, syncmode FROM portal_catalog WHERE (verticalid = ? OR verticalid = 0) AND {KatNr} < 0 ORDER BY KatNr DESC"), Array(VerticalId));
                        }
                    } else {
                        rs = this.ExecuteQuery(Sql.VerticalSql(VerticalId, "SELECT {KatNr} as VerticalKatNr, KatNr, ParentKatNr, CompleteDate, syncmode FROM portal_catalog WHERE (verticalid = ? OR verticalid = 0) AND ({KatNr} = ? OR (KatNr > 0 AND KatNr IN (SELECT parentkatnr FROM portal_catalog WHERE {KatNr} = ? AND (verticalid = ? OR verticalid = 0)))) ORDER BY {KatNr}"), Array(VerticalId, KatNr, KatNr, VerticalId));
                    }
                    while (!rs.EOF) {
                        DateTime completeDate = rs.GetDateTime("CompleteDate");

                        // Entries are keyed by the stored KatNr column. The parent comes from
                        // GetIntAsString with -1 as its fallback.
                        Response.Write("aCatalogs[" + rs.GetIntAsString("KatNr") + "]={parent:");
                        Response.Write(rs.GetIntAsString("parentkatnr", -1));
                        // VerticalKatNr is appended raw, unquoted and without culture formatting.
                        Response.Write(", verticalkatnr:" + rs["VerticalKatNr"].Value);
                        // A DateTime.MinValue completion date is written as an empty string. Other
                        // dates use invariant-culture formatting so the text does not vary with
                        // the server culture.
                        Response.Write(", completedate:" + JsonConvert.ToQuotedString(completeDate == DateTime.MinValue ? string.Empty : completeDate.ToString(CultureInfo.InvariantCulture)));
                        Response.Write(", syncmode: " + rs.GetIntAsString("syncmode", 0));
                        Response.Write("};\n");
                        rs.MoveNext();
                    }
                    rs.Close();
                }
            }
            // Adds counts to the aCatalogs entries written above: values per catalog, then three
            // usage counts. refcount counts all usages, reftreecount only configs in
            // GetConfigInClause(), and refconfigcount only the current ConfigId. Catalogs with no
            // matching rows get no property.
            if (KatNr == 0) {
                rs = this.ExecuteQuery(Sql.VerticalSql(VerticalId, "SELECT KatNr, count(*) As ValueCount FROM portal_catalog_value WHERE (verticalid = ? OR verticalid = 0) AND Katnr IN (SELECT KatNr FROM PORTAL_CATALOG WHERE NOT {KatNr} IS NULL) GROUP BY KatNr ORDER BY KatNr"), Array(VerticalId));
                try {
                    while (!rs.EOF) {
                        Response.Write("aCatalogs[" + rs.GetIntAsString("KatNr") + "].values=" + rs.GetIntAsString("ValueCount") + ";\n");
                        rs.MoveNext();
                    }
                } finally { rs.Dispose(); }

                rs = this.ExecuteQuery(Sql.VerticalSql(VerticalId,
                    "SELECT KatNr, count(*) As RefCount " +
                    "FROM portal_catval_usage, portal_catalog_value " +
                    "WHERE portal_catval_usage.catvalid = portal_catalog_value.catvalid AND (portal_catval_usage.verticalid = ? OR portal_catval_usage.verticalid = 0) AND Katnr IN (SELECT KatNr FROM PORTAL_CATALOG WHERE NOT {KatNr} IS NULL) " +
                    "GROUP BY KatNr ORDER BY KatNr"
                    ), Array(VerticalId));
                try {
                    while (!rs.EOF) {
                        Response.Write("aCatalogs[" + rs.GetIntAsString("KatNr") + "].refcount=" + rs.GetIntAsString("RefCount") + ";\n");
                        rs.MoveNext();
                    }
                } finally { rs.Dispose(); }

                // The clause from GetConfigInClause() is concatenated into the SQL text rather
                // than passed as a parameter.
                rs = this.ExecuteQuery(Sql.VerticalSql(VerticalId,
                    "SELECT KatNr, count(*) As RefCount " +
                    "FROM portal_catval_usage, portal_catalog_value " +
                    "WHERE portal_catval_usage.catvalid = portal_catalog_value.catvalid AND (portal_catval_usage.verticalid = ? OR portal_catval_usage.verticalid = 0) AND portal_catval_usage.configid IN " + GetConfigInClause() + " AND Katnr IN (SELECT KatNr FROM PORTAL_CATALOG WHERE NOT {KatNr} IS NULL) " +
                    "GROUP BY KatNr ORDER BY KatNr"
                    ), Array(VerticalId));
                try {
                    while (!rs.EOF) {
                        Response.Write("aCatalogs[" + rs.GetIntAsString("KatNr") + "].reftreecount=" + rs.GetIntAsString("RefCount") + ";\n");
                        rs.MoveNext();
                    }
                } finally { rs.Dispose(); }

                rs = this.ExecuteQuery(Sql.VerticalSql(VerticalId,
                    "SELECT KatNr, count(*) As RefCount " +
                    "FROM portal_catval_usage, portal_catalog_value " +
                    "WHERE portal_catval_usage.catvalid = portal_catalog_value.catvalid AND (portal_catval_usage.verticalid = ? OR portal_catval_usage.verticalid = 0) AND portal_catval_usage.configid = ? AND Katnr IN (SELECT KatNr FROM PORTAL_CATALOG WHERE NOT {KatNr} IS NULL) " +
                    "GROUP BY KatNr ORDER BY KatNr"
                    ), Array(VerticalId, ConfigId));

                try {
                    while (!rs.EOF) {
                        Response.Write("aCatalogs[" + rs.GetIntAsString("KatNr") + "].refconfigcount=" + rs.GetIntAsString("RefCount") + ";\n");
                        rs.MoveNext();
                    }
                } finally { rs.Dispose(); }
            } else {
                // iCol numbers aCatVals entries 0, 1, 2… in query order (parentcatvalid, then
                // catvalid), independent of catvalid.
                int iCol = 0;

                Response.Write("aCatVals = [];");
                Response.Write("aParentCatVals = [];");
                rs = this.ExecuteQuery(
                    "SELECT catvalid, DefaultText, MandNr, parentcatvalid, Code, extkey, displayvalue " +
                    "FROM portal_catalog_value WHERE KatNr = ? AND (verticalid = ? OR verticalid = 0) " +
                    "ORDER BY parentcatvalid, catvalid",
                    Array(iParentKatNr, VerticalId)
                    );
                try {
                    while (!rs.EOF) {
                        Response.Write("aCatVals[" + JsonConvert.ToString(iCol) +
                            "]={catvalid:" + rs.GetIntAsString("catvalid") + ", text:" + JsonConvert.ToQuotedString(rs.GetString("DefaultText")) + ", tenant:" + rs.GetIntAsString("MandNr") + ", parentcatvalid:");
                        // Missing parent and code are written as -1 through the GetIntAsString
                        // fallbacks.
                        Response.Write(rs.GetIntAsString("parentcatvalid", -1));
                        Response.Write(", code:");
                        Response.Write(rs.GetIntAsString("code", -1));
                        // A missing display value or external key falls back to the text "null",
                        // which ToQuotedString turns into a quoted string in the script.
                        Response.Write(", displaytext: " + JsonConvert.ToQuotedString(rs.GetString("displayvalue", "null")));
                        Response.Write(", extkey: " + JsonConvert.ToQuotedString(rs.GetString("extkey", "null")));
                        Response.Write("};\n");
                        iCol++;
                        rs.MoveNext();
                    }
                } finally { rs.Dispose(); }

                // aChildUsages[catvalid] holds how many values name it as parentcatvalid. Values
                // without children get no entry.
                Response.Write("aChildUsages = [];\n");
                rs = this.ExecuteQuery(
                    "SELECT p.catvalid, count(*) As ChildCount " +
                    "FROM portal_catalog_value p, portal_catalog_value c " +
                    "WHERE p.KatNr = ? AND (p.verticalid = ? OR p.verticalid = 0) AND p.catvalid = c.parentcatvalid GROUP BY p.catvalid " +
                    "ORDER BY p.catvalid",
                    Array(iParentKatNr, VerticalId)
                    );
                try {
                    while (!rs.EOF) {
                        Response.Write("aChildUsages[" + rs.GetIntAsString("catvalid") + "]=" + rs.GetIntAsString("ChildCount") + ";\n");
                        rs.MoveNext();
                    }
                } finally { rs.Dispose(); }

                // Loads every value that this catalog's values name as a parent, from whichever
                // catalog holds it, keyed by catvalid.
                rs = this.ExecuteQuery(
                    "SELECT catvalid, DefaultText, MandNr, Code FROM portal_catalog_value WHERE catvalid IN " +
                    "(SELECT parentcatvalid FROM portal_catalog_value WHERE KatNr = ? AND (verticalid = ? OR verticalid = 0) AND NOT parentcatvalid IS NULL) " +
                    "ORDER BY catvalid",
                    Array(iParentKatNr, VerticalId)
                    );
                try {
                    while (!rs.EOF) {
                        Response.Write("aParentCatVals[" + rs.GetIntAsString("catvalid") + "] = {text:" + JsonConvert.ToQuotedString(rs.GetString("defaulttext")) + ", tenant: " + rs.GetIntAsString("MandNr") + ", code: ");
                        Response.Write(rs.GetIntAsString("Code", -1));
                        Response.Write("};\n");
                        rs.MoveNext();
                    }
                } finally { rs.Dispose(); }
                // Lists all configs without any vertical filter. A missing parent is written as
                // -1.
                rs = this.ExecuteQuery(
                    "SELECT configid, parentid, name FROM portal_config ORDER BY configid",
                    Array()
                    );
                try {
                    Response.Write("aConfigs = [];\n");
                    while (!rs.EOF) {
                        Response.Write("aConfigs[" + rs.GetInt("configid") + "]={parent:" + rs.GetIntAsString("parentid", -1) + ", name:" + JsonConvert.ToQuotedString(rs.GetString("name")) + "};\n");
                        rs.MoveNext();
                    }
                    // aUsage is declared here because the blocks below first create per-value
                    // arrays and then fill them.
                    Response.Write("aUsage = [];\n");
                } finally { rs.Dispose(); }

                // Creates an empty aUsage array for each of this catalog's values that has a row
                // in portal_catval_usage.
                rs = this.ExecuteQuery(
                    "SELECT DISTINCT portal_catalog_value.catvalid FROM portal_catalog_value, portal_catval_usage WHERE portal_catalog_value.KatNr = ? AND (portal_catalog_value.verticalid = ? OR portal_catalog_value.verticalid = 0) AND portal_catalog_value.catvalid = portal_catval_usage.catvalid " +
                    "ORDER BY portal_catalog_value.catvalid",
                    Array(iParentKatNr, VerticalId)
                    );
                try {
                    while (!rs.EOF) {
                        Response.Write("aUsage[" + rs.GetIntAsString("catvalid") + "]=[];\n");
                        rs.MoveNext();
                    }
                } finally { rs.Dispose(); }
                // Each usage area uses the aliases CatValId, UnitId, Name and ConfigId and is
                // ordered by catvalid and then name, which is the grouping WriteUsages depends on.
                rs = this.ExecuteQuery(
                    "SELECT DISTINCT portal_catalog_value.catvalid As CatValId, portal_query.queryid As UnitId, name As Name, configid As ConfigId FROM portal_query, portal_query_filtervalues, portal_catalog_value WHERE portal_query.queryid = portal_query_filtervalues.queryid AND portal_query_filtervalues.catvalid = portal_catalog_value.catvalid AND " +
                    "(portal_catalog_value.verticalid = ? OR portal_catalog_value.verticalid = 0) AND portal_catalog_value.KatNr = ? ORDER BY portal_catalog_value.catvalid, name, configid", Array(VerticalId, iParentKatNr)
                    );
                try {
                    WriteUsages(rs, "Query");
                } finally { rs.Dispose(); }
                rs = this.ExecuteQuery(
                    "SELECT DISTINCT portal_catalog_value.catvalid As CatValId, portal_stat_category.statcategoryid As UnitId, name As Name, configid As ConfigId FROM portal_stat_category, portal_stat_category_crit, portal_catalog_value WHERE portal_stat_category.statcategoryid = portal_stat_category_crit.statcategoryid AND portal_stat_category_crit.valuefromcatvalid = portal_catalog_value.catvalid AND " +
                    "(portal_catalog_value.verticalid = ? OR portal_catalog_value.verticalid = 0) AND portal_catalog_value.KatNr = ? ORDER BY portal_catalog_value.catvalid, name, configid",
                    Array(VerticalId, iParentKatNr)
                    );
                try {
                    WriteUsages(rs, "AnalysisCat");
                } finally { rs.Dispose(); }
                rs = this.ExecuteQuery(
                    "SELECT DISTINCT portal_catalog_value.catvalid As CatValId, portal_timeline.timelineid As UnitId, name As Name, configid As ConfigId FROM portal_timeline, portal_timeline_criteria, portal_catalog_value WHERE portal_timeline.timelineid = portal_timeline_criteria.timelineid AND portal_timeline_criteria.valuefromcatvalid = portal_catalog_value.catvalid AND " +
                    "(portal_catalog_value.verticalid = ? OR portal_catalog_value.verticalid = 0) AND portal_catalog_value.KatNr = ? ORDER BY portal_catalog_value.catvalid, name, configid",
                    Array(VerticalId, iParentKatNr)
                    );
                try {
                    WriteUsages(rs, "Timeline");
                } finally { rs.Dispose(); }
                rs = this.ExecuteQuery(
                    "SELECT DISTINCT portal_catalog_value.catvalid As CatValId, portal_tableconfig.expandid As UnitId, expandname As Name, configid As ConfigId FROM portal_tableconfig, portal_tableconfig_cond, portal_catalog_value WHERE portal_tableconfig.expandid = portal_tableconfig_cond.expandid AND portal_tableconfig_cond.catvalid = portal_catalog_value.catvalid AND " +
                    "(portal_catalog_value.verticalid = ? OR portal_catalog_value.verticalid = 0) AND portal_catalog_value.KatNr = ? ORDER BY portal_catalog_value.catvalid, name, configid",
                    Array(VerticalId, iParentKatNr)
                    );
                try {
                    WriteUsages(rs, "Expand");
                } finally { rs.Dispose(); }
                rs = this.ExecuteQuery(
                    "SELECT DISTINCT portal_catalog_value.catvalid As CatValId, portal_webconfig_value.webconfigvalueid As UnitId, name As Name, configid As ConfigId FROM portal_webconfig_value, portal_catalog_value WHERE portal_webconfig_value.catvalid = portal_catalog_value.catvalid AND " +
                    "(portal_catalog_value.verticalid = ? OR portal_catalog_value.verticalid = 0) AND portal_catalog_value.KatNr = ? ORDER BY portal_catalog_value.catvalid, name, configid",
                    Array(VerticalId, iParentKatNr)
                    );
                try {
                    WriteUsages(rs, "WebConfig");
                } finally { rs.Dispose(); }
            }

            // Uses the same two-pass pattern as the catalog loop. Positive catalogs match fields
            // of type 'K' whose CatalogNr equals the catalog number. Fixed catalogs match type 'X'
            // fields whose CatalogNr equals the negated number. The single-catalog queries use
            // iParentKatNr.
            for (int i = 0; i <= 1; i++) {
                if (KatNr == 0 || i == 0) {
                    if (KatNr == 0) {
                        if (i == 0) {
                            rs = this.ExecuteQuery(Sql.VerticalSql(VerticalId, "SELECT KatNr, portal_field.fieldname, portal_table.{InfoAreaId} as InfoAreaId, portal_field.{FieldId} as FieldId, portal_field.ucat FROM portal_catalog, portal_table, portal_field WHERE (portal_table.deleted is null OR portal_table.deleted = 0) AND (portal_field.deleted is null or portal_field.deleted = 0) AND portal_table.tableid = portal_field.tableid AND (portal_field.verticalid = ? OR portal_field.verticalid = 0) AND (portal_catalog.verticalid = portal_field.verticalid OR portal_catalog.verticalid = 0) AND portal_field.{CatalogNr} = portal_catalog.{KatNr} AND portal_field.type = 'K' ORDER BY portal_catalog.KatNr, portal_table.tableid, portal_field.uniquefieldid"), Array(VerticalId));
                        } else {
                            rs = this.ExecuteQuery(Sql.VerticalSql(VerticalId, "SELECT KatNr, portal_field.fieldname, portal_table.{InfoAreaId} as InfoAreaId, portal_field.{FieldId} as FieldId, portal_field.ucat FROM portal_catalog, portal_table, portal_field WHERE (portal_table.deleted is null OR portal_table.deleted = 0) AND (portal_field.deleted is null or portal_field.deleted = 0) AND portal_table.tableid = portal_field.tableid AND (portal_field.verticalid = ? OR portal_field.verticalid = 0) AND (portal_catalog.verticalid = portal_field.verticalid OR portal_catalog.verticalid = 0) AND portal_field.{CatalogNr} = -portal_catalog.{KatNr} AND portal_field.type = 'X' ORDER BY portal_catalog.KatNr DESC, portal_table.tableid, portal_field.uniquefieldid"), Array(VerticalId));
                        }
                    } else if (KatNr > 0) {
                        rs = this.ExecuteQuery(Sql.VerticalSql(VerticalId, "SELECT KatNr, portal_field.fieldname, portal_table.{InfoAreaId} as InfoAreaId, portal_field.{FieldId} as FieldId, portal_field.ucat FROM portal_catalog, portal_table, portal_field WHERE (portal_table.deleted is null OR portal_table.deleted = 0) AND (portal_field.deleted is null or portal_field.deleted = 0) AND portal_table.tableid = portal_field.tableid AND (portal_field.verticalid = ? OR portal_field.verticalid = 0) AND (portal_catalog.verticalid = portal_field.verticalid OR portal_catalog.verticalid = 0) AND portal_catalog.KatNr = ? AND portal_field.CatalogNr = portal_catalog.KatNr AND portal_field.type = 'K' ORDER BY portal_catalog.KatNr, portal_table.tableid, portal_field.uniquefieldid"), Array(VerticalId, iParentKatNr));
                    } else {
                        rs = this.ExecuteQuery(Sql.VerticalSql(VerticalId, "SELECT KatNr, portal_field.fieldname, portal_table.{InfoAreaId} as InfoAreaId, portal_field.{FieldId} as FieldId, portal_field.ucat FROM portal_catalog, portal_table, portal_field WHERE (portal_table.deleted is null OR portal_table.deleted = 0) AND (portal_field.deleted is null or portal_field.deleted = 0) AND portal_table.tableid = portal_field.tableid AND (portal_field.verticalid = ? OR portal_field.verticalid = 0) AND (portal_catalog.verticalid = portal_field.verticalid OR portal_catalog.verticalid = 0) AND portal_catalog.KatNr = ? AND portal_field.CatalogNr = -portal_catalog.KatNr AND portal_field.type = 'X' ORDER BY portal_catalog.KatNr, portal_table.tableid, portal_field.uniquefieldid"), Array(VerticalId, iParentKatNr));
                    }
                    // The first row's KatNr should differ from this starting value. It is 1 for
                    // the second pass or when KatNr is -1, and otherwise -1. If the first row
                    // equals it, no fields array or fieldname is written for that catalog.
                    int iLastKatNr = i > 0 || KatNr == -1 ? 1 : -1;
                    int iCol = 0;

                    while (!rs.EOF) {
                        // Rows lacking an info area or field id are skipped without consuming a
                        // field index.
                        if (!rs.IsDBNull("InfoAreaId") && !rs.IsDBNull("FieldId")) {
                            int iNewKatNr = rs.GetInt("KatNr");
                            string sFieldName = null;

                            // On each new catalog, iCol is reset and the first field's name is
                            // recorded both as the catalog's fieldname and as the name to compare
                            // against.
                            if (iLastKatNr != iNewKatNr) {
                                iCol = 0;
                                sFieldName = (string)rs["fieldname"].Value;
                                Response.Write("aCatalogs[" + JsonConvert.ToString(iNewKatNr) + "].fields = [];\n");
                                Response.Write("aCatalogs[" + JsonConvert.ToString(iNewKatNr) + "].fieldname = " + JsonConvert.ToQuotedString(sFieldName) + ";\n");
                                iLastKatNr = iNewKatNr;
                            }

                            // sFieldName is set only on the row that starts a catalog, so later
                            // rows compare against null. The first field therefore omits fieldname
                            // (the catalog carries it), and every later field writes its own.
                            // Example: fields A, B give fields[0] without fieldname and fields[1]
                            // with fieldname "B".
                            string sOuterFieldName = iCol > 0 ? rs.GetString("fieldname") : sFieldName;
                            Response.Write("aCatalogs[" + Convert.ToString(iNewKatNr, CultureInfo.CurrentCulture) + "].fields[" + Convert.ToString(iCol, CultureInfo.CurrentCulture) + "] = {og:" + JsonConvert.ToQuotedString(rs.GetString("InfoAreaId")) + ", id:" + rs.GetIntAsString("FieldId"));
                            if (sOuterFieldName != sFieldName) {
                                Response.Write(", fieldname:" + JsonConvert.ToQuotedString(sOuterFieldName));
                            }
                            // hasparent is true when ucat is zero or more; a missing ucat falls
                            // back to -1, giving false.
                            Response.Write(rs.GetInt("ucat", -1) >= 0 ? ", hasparent: true" : ", hasparent: false");
                            Response.Write("};\n");
                            iCol++;
                        }
                        // MoveNext sits outside the check so skipped rows still advance the record
                        // set.
                        rs.MoveNext();
                    }
                    rs.Close();
                }
            }
        }
    }
}
