/*
 * Reads and writes catalogs and their values in the portal_catalog and portal_catalog_value
 * tables, scoped to a vertical id where vertical 0 rows are matched as well. The read paths run
 * one joined query, hand the table to an entity writer with one reader info for Catalog and one
 * for CatalogValue, and return the root Catalog collection. Writes check permissions first and,
 * except CreateValue, run in a transaction on the shared Connection. Deleting a value or a catalog
 * first repoints or clears every listed table that references the value ids, then removes the
 * rows.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Security;
using update.Lib.Contracts;

namespace update.Configuration.Dao
{
    /// <summary>
    /// Exported as IFindDao&lt;Catalog&gt; with scope "$transient".
    /// </summary>
    [Export(typeof (IFindDao<Catalog>), Scope = "$transient")]
    class CatalogDao : SimpleDaoBase<Catalog>
    {
        private const string SqlOutputFields = "c.verticalid, c.syncmode, c.KatNr as CatalogNo, c.{KatNr} as VerticalCatalogNo, c.ParentKatNr, c.completedate,\r\ncv.KatNr, cv.catvalid, cv.DefaultText, cv.MandNr, cv.parentcatvalid, cv.Code, cv.extkey";

        /// <summary>
        /// Leaves Connection unassigned; only the other constructor sets it, and every method here
        /// reads it.
        /// </summary>
        public CatalogDao()
        {
            
        }

        public CatalogDao(IDatabaseConnection connection)
        {
            Connection = connection;
        }

        /// <summary>
        /// Returns each catalog with KatNr above zero for the caller's vertical plus the vertical 0
        /// catalogs, with their values, through FindWhere.
        /// </summary>
        public override IEnumerable<Catalog> Find(IConfigAndVerticalId configAndVertical)
        {
            var verticalId = configAndVertical.VerticalId;

            const string @where = "c.KatNr > 0 AND (c.verticalid = ? OR c.verticalid = 0)";
            // The vertical id is passed twice: once for the {KatNr} substitution in FindWhere and
            // once as the single ? parameter.
            return FindWhere(verticalId, @where, verticalId);
        }

        /// <summary>
        /// Inner joins to portal_catval_usage, so only values used by the given config appear, and
        /// a catalog with no used value is not returned at all.
        /// </summary>
        public IEntityCollection<Catalog> FindUsedCatalogValues(IConfigAndVerticalId configAndVertical)
        {
            var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

            const string sql = @"SELECT c.verticalid, c.syncmode, c.KatNr as CatalogNo, c.{KatNr} as VerticalCatalogNo, c.ParentKatNr, c.completedate,
cv.KatNr, cv.catvalid, cv.DefaultText, cv.MandNr, cv.parentcatvalid, cv.Code, cv.extkey 
FROM portal_catalog_value cv, portal_catalog c, portal_catval_usage cvu
WHERE c.KatNr > 0 
AND c.KatNr = cv.KatNr 
AND cv.catvalid = cvu.catvalid
AND cv.verticalid = c.verticalid
AND (c.verticalid = 0 OR c.verticalid = cvu.verticalid)
AND cvu.configid = ?
AND (cvu.verticalid = ? OR cvu.verticalid = 0) 
ORDER BY c.KatNr, cvu.catvalid";

            // The query holds a {KatNr} placeholder, so it goes through Sql.VerticalSql with the
            // vertical id before it runs.
            var verticalizedSql = Sql.VerticalSql(configAndVertical.VerticalId, sql);
            // The ? markers bind by position: config id first, then vertical id, in the order they
            // appear in the SQL.
            var dataTable = Connection.ExecuteQuery(verticalizedSql, configAndVertical.ConfigId, configAndVertical.VerticalId);

            // The catvalid index serves as the CatalogValue key and as the column tested by the
            // DBNull filter.
            var catalogValueIdColumn = dataTable.ToColumnIndex("catvalid");
            // One row feeds both a Catalog keyed on CatalogNo and a CatalogValue keyed on
            // catvalid; ordering by KatNr keeps each catalog's rows together.
            dataTable.Read(entityWriter,
                    new EntityReaderInfo<Catalog>{Alias = "c", KeyColumn = dataTable.ToColumnIndex("CatalogNo")},
                    new EntityReaderInfo<CatalogValue>{Alias = "cv", KeyColumn = catalogValueIdColumn, Filter = EntityDataTools.DBNullFilter(catalogValueIdColumn) }
                );

            return entityWriter.GetRootCollectionOrEmpty<Catalog>();
        }

        /// <summary>
        /// Unlike FindUsedCatalogValues, a catalog qualifies if any of its values is used by the
        /// config, and then all of its values are loaded through the LEFT JOIN, used or not.
        /// </summary>
        public IEntityCollection<Catalog> FindUsedCatalogs(IConfigAndVerticalId configAndVertical)
        {
            var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

             const string sql = @"SELECT c.verticalid, c.syncmode, c.KatNr as CatalogNo, c.{KatNr} as VerticalCatalogNo, c.ParentKatNr, c.completedate,
cv.KatNr, cv.catvalid, cv.DefaultText, cv.MandNr, cv.parentcatvalid, cv.Code, cv.extkey FROM portal_catalog c
LEFT JOIN portal_catalog_value cv on c.KatNr = cv.KatNr and c.verticalid = cv.verticalid
WHERE c.KatNr in (
	select distinct icv.KatNr from portal_catval_usage cvu 
	join portal_catalog_value icv on icv.catvalid = cvu.catvalid
	where cvu.configid = ? 
	and (cvu.verticalid = ? OR cvu.verticalid = 0))
ORDER BY c.KatNr, cv.catvalid";

            var verticalizedSql = Sql.VerticalSql(configAndVertical.VerticalId, sql);
            var dataTable = Connection.ExecuteQuery(verticalizedSql, configAndVertical.ConfigId, configAndVertical.VerticalId);

            var catalogValueIdColumn = dataTable.ToColumnIndex("catvalid");
            // A catalog matched by the subquery but holding no values yields a row with null
            // catvalid, the column the DBNull filter on the value reader tests.
            dataTable.Read(entityWriter,
                new EntityReaderInfo<Catalog> { Alias = "c", KeyColumn = dataTable.ToColumnIndex("CatalogNo") },
                new EntityReaderInfo<CatalogValue> { Alias = "cv", KeyColumn = catalogValueIdColumn, Filter = EntityDataTools.DBNullFilter(catalogValueIdColumn) }
                );

            return entityWriter.GetRootCollectionOrEmpty<Catalog>();
        }


        /// <summary>
        /// Reads the values of one catalog number for the vertical and for vertical 0, ordered by
        /// Code then catvalid, with no {KatNr} substitution.
        /// </summary>
        public IEntityCollection<CatalogValue> FindCatalogValues(int catalogNr, int verticalId)
        {
            const string sql = "SELECT * FROM portal_catalog_value WHERE KatNr = ? AND (verticalid = ? OR verticalid = 0) ORDER BY Code, catvalid";
            var dataTable = Connection.ExecuteQuery(sql, catalogNr, verticalId);
            var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();
            dataTable.Read(entityWriter, new EntityReaderInfo<CatalogValue>());
            return entityWriter.GetRootCollectionOrEmpty<CatalogValue>();
        }

        /// <summary>
        /// Updates the sync mode of the matching catalog row for this vertical and of the vertical
        /// 0 row with the same number, if either exists.
        /// </summary>
        public void UpdateSyncMode(IVerticalId vertical, int katNr, int syncMode)
        {
            // Demands update access on the Catalog type and on the vertical before the transaction
            // opens.
            Permission.DemandUpdateAccess(typeof(Catalog));
            Permission.DemandUpdateAccess(vertical);
            using (var transaction = Connection.BeginTransaction())
            {
                const string q =
                    "UPDATE portal_catalog SET syncmode = ? WHERE KatNr = ? AND (verticalid = ? OR verticalid = 0)";

                Connection.ExecuteStatement(Sql.VerticalSql(vertical.VerticalId, q), syncMode, katNr,
                    vertical.VerticalId);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Writes the value's texts, tenant number and external key by catvalid alone, with no
        /// vertical filter; Text goes to displayvalue and TenantNo to mandnr.
        /// </summary>
        public void UpdateValue(CatalogValue value)
        {
            Permission.DemandUpdateAccess(typeof(Catalog));
            Permission.DemandUpdateAccess(value);

            using (var transaction = Connection.BeginTransaction())
            {
                const string sql = "UPDATE portal_catalog_value SET defaulttext = ?, mandnr = ?, extkey = ?, displayvalue = ? WHERE catvalid = ?";
                // An empty ExternalKey is passed through Sql.NullIfEmpty before it is written.
                Connection.ExecuteStatement(sql, value.DefaultText, value.TenantNo, Sql.NullIfEmpty(value.ExternalKey), value.Text, value.Id);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Inserts one value and returns the identity generated for catvalid; it demands only
        /// create access and opens no transaction.
        /// </summary>
        public int CreateValue(CatalogValue value)
        {
            Permission.DemandCreateAccess(value);

            const string fieldNames = "KatNr, DefaultText, MandNr, parentcatvalid, code, verticalid, extkey, displayvalue";
            const string combinedValues = @"VALUES (";
            const string parameterValues = "?,?,?,?,?,?,?,?)";
            var id = Connection.ExecuteIdentityInsert("portal_catalog_value", "catvalid", fieldNames, combinedValues, parameterValues,
                value.CatalogId, value.DefaultText, value.TenantNo, Sql.NullIfZeroOrLess(value.ParentId), value.CrmCode, value.VerticalId, Sql.NullIfEmpty(value.ExternalKey), value.Text);
            return id;
        }

        /// <summary>
        /// Looks for the catalog number in the target vertical or vertical 0 and inserts it only
        /// when neither exists; the entity is returned either way.
        /// </summary>
        public Catalog CreateCatalogIfNotExists(Catalog entity)
        {
            var connection = Connection;
            using (var transaction = connection.BeginTransaction())
            {
                const string sql = "SELECT verticalid FROM portal_catalog WHERE KatNr = ? AND (verticalid = ? OR verticalid=0)";
                // A base catalog is searched for, and inserted, under vertical 0; any other
                // catalog uses its own VerticalId.
                var searchVerticalId = entity.IsBase ? 0 : entity.VerticalId;
                var dataTable = connection.ExecuteQuery(sql, entity.Id, searchVerticalId);
                if (dataTable.IsEmpty())
                {
                    var catalogNoVertical = entity.CatalogNoVertical;
                    // The {KatNr} placeholder in the insert is resolved with the current settings'
                    // vertical, while the row itself is stored under searchVerticalId.
                    var currentVerticalId = Settings.Current.VerticalId;
                    const string insert = "INSERT INTO portal_catalog (KatNr, ParentKatNr, verticalid, {KatNr}) VALUES (?, ?, ?, ?)";
                    connection.ExecuteVerticalInsert(Sql.VerticalSql(currentVerticalId, insert), entity.Id, entity.ParentId, searchVerticalId, catalogNoVertical);
                }
                else
                {
                    // When a row exists, the entity takes that row's vertical, which can be 0 even
                    // for a non-base entity, e.g. entity vertical 7 finding only a vertical 0 row
                    // gives VerticalId 0.
                    entity.VerticalId = dataTable.Rows[0].GetInt32(0);
                }
                transaction.Commit();
            }
            return entity;
        }

        /// <summary>
        /// Returns null when no value has this catvalid; otherwise loads the owning catalog in the
        /// value's own vertical.
        /// </summary>
        public Catalog ReadByValueId(int valueId)
        {
            const string sql = "select KatNr, verticalid from PORTAL_CATALOG_VALUE where catvalid=?";
		    var dataTable = Connection.ExecuteQuery(sql, valueId);
            if (dataTable.IsEmpty())
		        return null;
		    var row = dataTable.Rows[0];
		    var katNr = row.GetInt32(0);
		    var verticalId = row.GetInt32(1);

            return ReadById(verticalId, katNr);
        }

        /// <summary>
        /// Returns the first matching catalog, or null when FindWhere returns none.
        /// </summary>
        public Catalog ReadById(int verticalId, int id)
        {
            return FindWhere(verticalId, "c.KatNr = ? AND (c.verticalid = ? or c.verticalid = 0)", id, verticalId).FirstOrDefault();
        }

        /// <summary>
        /// Repoints every listed reference from one value id to another, then deletes the old
        /// value, all in one transaction.
        /// </summary>
        public void MoveValue(int catalogValueId, int newCatalogValueId)
        {
            Permission.DemandUpdateAccess(typeof(Catalog));
            Permission.DemandDeleteAccess(typeof(CatalogValue));

            using (var transaction = Connection.BeginTransaction())
            {
                // Each target id passes through Sql.NullIfNegative; DeleteValue relies on this by
                // passing -1.
                Connection.ExecuteStatement("UPDATE portal_query_filtervalues SET catvalid = ? WHERE catvalid = ?", Sql.NullIfNegative(newCatalogValueId), catalogValueId);
                Connection.ExecuteStatement("UPDATE portal_stat_category_crit SET valuefromcatvalid = ? WHERE valuefromcatvalid = ?", Sql.NullIfNegative(newCatalogValueId), catalogValueId);
                Connection.ExecuteStatement("UPDATE portal_timeline_criteria SET valuefromcatvalid = ? WHERE valuefromcatvalid = ?", Sql.NullIfNegative(newCatalogValueId), catalogValueId);
                Connection.ExecuteStatement("UPDATE portal_tableconfig_cond SET catvalid = ? WHERE catvalid = ?", Sql.NullIfNegative(newCatalogValueId), catalogValueId);
                Connection.ExecuteStatement("UPDATE portal_webconfig_value SET catvalid = ? WHERE catvalid = ?", Sql.NullIfNegative(newCatalogValueId), catalogValueId);
                // Child values whose parent is the moved value are re-parented too, in any
                // catalog.
                Connection.ExecuteStatement("UPDATE portal_catalog_value SET parentcatvalid = ? WHERE parentcatvalid = ?", Sql.NullIfNegative(newCatalogValueId), catalogValueId);

                // The delete runs last, after every listed table has stopped holding the old id.
                Connection.ExecuteStatement("DELETE FROM portal_catalog_value WHERE catvalid = ?", catalogValueId);
                transaction.Commit();
            }
        }

        /// <summary>
        /// The argument is treated as a catalog value id: MoveValue is called with -1 as the new
        /// id.
        /// </summary>
        public void DeleteValue(int catalogId)
        {
            MoveValue(catalogId, -1);
        }

        /// <summary>
        /// Deletes a catalog and all its values for the vertical and vertical 0, after clearing
        /// references to those values.
        /// </summary>
        public void Delete(IVerticalId vertical, int katNr)
        {
            Permission.DemandDeleteAccess(typeof(Catalog));
            Permission.DemandDeleteAccess(vertical);

             using (var transaction = Connection.BeginTransaction())
             {
                // The incoming number is matched against the {KatNr} column, substituted for the
                // vertical, to find the catalog's KatNr.
                var dataTable = Connection.ExecuteQuery(Sql.VerticalSql(vertical.VerticalId, "SELECT KatNr FROM PORTAL_CATALOG WHERE {KatNr} = ? AND (verticalid = ? OR verticalid = 0)"), katNr, vertical.VerticalId);

                // Falls back to the number as given when no row matches, e.g. katNr 5 maps to kn
                // 120 only if a row with {KatNr} 5 exists.
                var kn = dataTable.IsEmpty() ? katNr : dataTable.Rows[0].GetInt32("KatNr");

                // The test uses the caller's katNr, not kn; with zero or below the references stay
                // and only the two deletes run.
                if (katNr > 0)
                {
                    Connection.ExecuteStatement("UPDATE portal_query_filtervalues SET catvalid = Null WHERE catvalid IN (SELECT catvalid FROM portal_catalog_value WHERE KatNr = ? AND (verticalid = ? OR verticalid = 0))", kn, vertical.VerticalId);
                    Connection.ExecuteStatement("UPDATE portal_stat_category_crit SET valuefromcatvalid = Null WHERE valuefromcatvalid IN (SELECT catvalid FROM portal_catalog_value WHERE KatNr = ? AND (verticalid = ? OR verticalid = 0))", kn, vertical.VerticalId);
                    Connection.ExecuteStatement("UPDATE portal_timeline_criteria SET valuefromcatvalid = Null WHERE valuefromcatvalid IN (SELECT catvalid FROM portal_catalog_value WHERE KatNr = ? AND (verticalid = ? OR verticalid = 0))", kn, vertical.VerticalId);
                    Connection.ExecuteStatement("UPDATE portal_tableconfig_cond SET catvalid = Null WHERE catvalid IN (SELECT catvalid FROM portal_catalog_value WHERE KatNr = ? AND (verticalid = ? OR verticalid = 0))", kn, vertical.VerticalId);
                    // parentcatvalid is cleared on every value whose parent is one of this
                    // catalog's values, including values in other catalogs.
                    Connection.ExecuteStatement("UPDATE portal_catalog_value SET parentcatvalid = Null WHERE parentcatvalid IN (SELECT catvalid FROM portal_catalog_value WHERE KatNr = ? AND (verticalid = ? OR verticalid = 0))", kn, vertical.VerticalId);
                    Connection.ExecuteStatement("UPDATE portal_webconfig_value SET catvalid = Null WHERE catvalid IN (SELECT catvalid FROM portal_catalog_value WHERE KatNr = ? AND (verticalid = ? OR verticalid = 0))", kn, vertical.VerticalId);
                }

                // Values are deleted before their catalog row.
                Connection.ExecuteStatement("DELETE FROM portal_catalog_value WHERE KatNr = ? AND (verticalid = ? OR verticalid = 0)", kn, vertical.VerticalId);
                Connection.ExecuteStatement("DELETE FROM portal_catalog WHERE KatNr = ? AND (verticalid = ? OR verticalid = 0)", kn, vertical.VerticalId);
                transaction.Commit();
             }
        }

        /// <summary>
        /// Removes every catalog value, in every vertical, that no config uses and that is not the
        /// parent of a used value; catalog rows themselves are kept.
        /// </summary>
        public void DeleteUnused()
        {
            Permission.DemandDeleteAccess(typeof(Catalog));
            using(var transaction = Connection.BeginTransaction())
            {
                // Clears CompleteDate on each catalog about to lose a value; this must run before
                // the delete, since afterwards the EXISTS would find nothing.
                Connection.ExecuteStatement(@"UPDATE PORTAL_CATALOG 
SET CompleteDate = Null 
WHERE NOT CompleteDate IS NULL 
AND EXISTS (
	SELECT * FROM PORTAL_CATALOG_VALUE 
	WHERE PORTAL_CATALOG.katnr = PORTAL_CATALOG_VALUE.katnr
	AND catvalid NOT IN (SELECT catvalid FROM PORTAL_CATVAL_USAGE) 
	AND catvalid NOT IN (
		SELECT parentcatvalid 
		FROM PORTAL_CATALOG_VALUE, PORTAL_CATVAL_USAGE 
		WHERE PORTAL_CATALOG_VALUE.catvalid = PORTAL_CATVAL_USAGE.catvalid
		AND NOT parentcatvalid IS NULL
	)
)");

                Connection.ExecuteStatement(@"DELETE FROM PORTAL_CATALOG_VALUE 
WHERE catvalid NOT IN (SELECT catvalid FROM PORTAL_CATVAL_USAGE) 
AND catvalid NOT IN (
	SELECT parentcatvalid 
	FROM PORTAL_CATALOG_VALUE, PORTAL_CATVAL_USAGE 
	WHERE PORTAL_CATALOG_VALUE.catvalid = PORTAL_CATVAL_USAGE.catvalid 
	AND NOT parentcatvalid IS NULL
)");

                transaction.Commit();
            }
        }

        /// <summary>
        /// Builds the shared catalog query from the caller's WHERE text and positional parameters,
        /// ordered by {KatNr} then catvalid.
        /// </summary>
        private IEnumerable<Catalog> FindWhere(int verticalId, string where, params object[] parameterValues)
        {
            var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

              const string sql = @"SELECT c.verticalid, c.syncmode, c.KatNr as CatalogNo, c.{KatNr} as VerticalCatalogNo, c.ParentKatNr, c.completedate,
cv.KatNr, cv.catvalid, cv.DefaultText, cv.MandNr, cv.parentcatvalid, cv.Code, cv.extkey
FROM portal_catalog c
LEFT JOIN portal_catalog_value cv ON c.KatNr = cv.KatNr AND c.verticalid = cv.verticalid
WHERE ";

            // The whole statement, including the caller's condition and the ORDER BY, goes through
            // Sql.VerticalSql so any {KatNr} placeholder is resolved for the vertical.
            DataTable dataTable = Connection.ExecuteQuery(Sql.VerticalSql(verticalId, sql + where + " ORDER BY c.{KatNr}, catvalid"), parameterValues);
            var catalogValueIdColumn = dataTable.ToColumnIndex("catvalid");
            dataTable.Read(entityWriter,
                new EntityReaderInfo<Catalog>{Alias = "c", KeyColumn = dataTable.ToColumnIndex("CatalogNo")},
                new EntityReaderInfo<CatalogValue> {Alias = "cv", KeyColumn = catalogValueIdColumn, Filter = EntityDataTools.DBNullFilter(catalogValueIdColumn)}
                );

            // The root collection is returned, which may be empty when nothing matched.
            return entityWriter.GetRootCollectionOrEmpty<Catalog>();
        }
    }
}
