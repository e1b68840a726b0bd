/*
 * Loads and maintains client data models and their tables, fields and relations through the SQL in
 * `Connection`. `Find` builds models with tables and fields from one joined query, then attaches
 * relations from a second query through a lookup keyed by model id and table id. `CreateOrUpdate`
 * uses `ReadByName` to decide between inserting a model row and reusing its id, then runs a stored
 * procedure on that id. `ReadTableInfos` fills one summary per table: its first query creates the
 * entries, and the later count queries only update entries it already made. `ReadNewFields` counts
 * used fields that the model does not contain yet.
 */
namespace update.Configuration.Dao
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using Contracts;
    using update.Configuration.Contracts;
    using Data;
    using Differentiator;
    using Entities;
    using update.Lib.Contracts;
    using update.Lib.Logging;
    using ClientDataModel = update.Configuration.Entities.ClientDataModel;
    using ClientDataModelField = update.Configuration.Entities.ClientDataModelField;
    using ClientDataModelTable = update.Configuration.Entities.ClientDataModelTable;

    [Export(typeof(IReadByNameDao<ClientDataModel>), Scope = "$transient")]
    [Export(typeof(IFindDao<ClientDataModel>), Scope = "$transient")]
    class ClientDataModelDao : IReadByNameDao<ClientDataModel>, IFindDao<ClientDataModel>
    {
        public ClientDataModel ReadByName(IConfigAndVerticalId configAndVertical, string name)
        {
            // Matches the vertical id exactly, so unlike `Find` this gives no fallback to vertical
            // 0.
            var table = Connection.ExecuteQuery("SELECT * FROM PORTAL_DM WHERE datamodelname = ? AND configid = ? AND verticalid = ?", name, configAndVertical.ConfigId, configAndVertical.VerticalId);
            var writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(table, writer, new EntityReaderInfo<ClientDataModel>
            {
                KeyColumn = table.ToColumnIndex("datamodelname"),
            });
            // With no matching row this returns null, and `CreateOrUpdate` reads null as "model
            // does not exist".
            return writer.GetRootCollectionOrEmpty<ClientDataModel>().FirstOrDefault();
        }

        public IEnumerable<ClientDataModel> Find(IConfigAndVerticalId configAndVertical)
        {
            // Both vertical 0 and the requested vertical are loaded. Sorting by name and then
            // `verticalid DESC` puts a vertical-specific model before the base model of the same
            // name. Sorting by `tableid` and `fieldid` keeps each model's table and field rows
            // together in id order. The left joins still return a model that has no tables, or a
            // table that has no fields.
            var entities = Connection.ExecuteQuery("SELECT * FROM PORTAL_DM dm LEFT OUTER JOIN PORTAL_DM_TABLE tbl ON dm.datamodelid = tbl.datamodelid LEFT OUTER JOIN PORTAL_DM_FIELD fi ON tbl.tableid = fi.tableid AND tbl.datamodelid = fi.datamodelid WHERE configid = ? AND (verticalid = 0 OR verticalid = ?) ORDER BY dm.dataModelName, dm.verticalid DESC, tbl.tableid, fi.fieldid", configAndVertical.ConfigId, configAndVertical.VerticalId);
            int modelIdIndex = entities.ToColumnIndex("datamodelid");
            int tableIdIndex = entities.ToColumnIndex("tableid");
            int fieldIdIndex = entities.ToColumnIndex("fieldid");
            var writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(entities, writer, new EntityReaderInfo<ClientDataModel>
            {
                KeyColumn = modelIdIndex,
            }, new EntityReaderInfo<ClientDataModelTable>
            {
                KeyColumn = tableIdIndex,
                Filter = EntityDataTools.DBNullFilter(tableIdIndex),
            }, new EntityReaderInfo<ClientDataModelField>
            {
                KeyColumn = fieldIdIndex,
                Filter = EntityDataTools.DBNullFilter(fieldIdIndex),
            });
            var models = writer.GetRootCollectionOrEmpty<ClientDataModel>();

            var relations = Connection.ExecuteQuery("SELECT * FROM PORTAL_DM_RELATION WHERE datamodelid IN (SELECT dm.datamodelid FROM PORTAL_DM dm WHERE dm.configid = ? AND (dm.verticalid = 0 OR dm.verticalid = ?))", configAndVertical.ConfigId, configAndVertical.VerticalId);
            // A new writer keeps relations in their own root collection instead of mixing them
            // with the models read above.
            writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(relations, writer, new EntityReaderInfo<ClientDataModelRelation>());
            var relationCollection = writer.GetRootCollectionOrEmpty<ClientDataModelRelation>();

            // The key pairs model id with table id because the same table id can occur in several
            // models. `Add` throws `ArgumentException` if a pair appears twice.
            var modelsByIds = new Dictionary<Tuple<int,int>, ClientDataModelTable>();
            foreach (var model in models)
            {
                // `Tables` stays null for a model whose joined rows had no table.
                if (model.Tables != null)
                {
                    foreach (var table in model.Tables)
                    {
                        modelsByIds.Add(new Tuple<int,int>(model.Id, table.TableId), table);
                    }
                }
            }

            foreach (var relation in relationCollection)
            {
                ClientDataModelTable table;
                // A relation that points at a table not found in any loaded model is logged and
                // dropped, not thrown. For example, a relation with datamodelid=5 and tableid=12
                // is skipped when model 5 has no table 12.
                if (modelsByIds.TryGetValue(new Tuple<int, int>(relation.DataModelId, relation.TableId), out table) == false)
                {
                    Log.Current.Warning(LogFacilities.Database, string.Format(CultureInfo.InvariantCulture, "ClientDataModelRelation has id of unknown table [datamodelid={0},tableid={1}]", relation.DataModelId, relation.TableId));
                }
                else
                {
                    if (table.Relations == null)
                    {
                        // The collection is created on the first relation, so tables without
                        // relations keep `Relations` null.
                        table.Relations = EntityCollection.Create<ClientDataModelRelation>();
                    }
                    table.Relations.Add(relation);
                }
            }
            return models;
        }

        public void CreateOrUpdate(IConfigAndVerticalId configAndVertical, string dataModelName)
        {
            var existing = ReadByName(configAndVertical, dataModelName);
            int modelId;
            if (existing == null)
            {
                // The new row gets `Extendsparent` 0, and the generated `datamodelid` is returned
                // as the new id.
                modelId = Connection.ExecuteIdentityInsert("PORTAL_DM", "datamodelid", "datamodelname, ConfigId, VerticalId, Extendsparent", "VALUES (", "?,?,?,0)", dataModelName, configAndVertical.ConfigId, configAndVertical.VerticalId);
            }
            else
            {
                modelId = existing.Id;
            }
            // Runs for new and existing models alike, always with the id resolved above.
            Connection.ExecuteStoredProcedure("IPAD_UPDATE_DM", modelId);
        }

        /// <summary>
        /// Returns summaries keyed by `tableid`. A table that has no rows in a count query keeps
        /// that count at 0.
        /// </summary>
        public IDictionary<int, TableInfo> ReadTableInfos(IConfigAndVerticalIdHierarchy hierarchy, int dataModelId)
        {
            var result = new Dictionary<int, TableInfo>();
            // The `{InfoAreaId}` placeholder is resolved per vertical by `Sql.VerticalSql`. The
            // matching column name is read back through `Sql.InfoAreaIdSqlName` below.
            using (var dataTable = Connection.ExecuteQuery(Sql.VerticalSql(hierarchy.VerticalId, "SELECT PORTAL_DM_TABLE.tableid, {InfoAreaId}, tablename FROM PORTAL_DM_TABLE, PORTAL_TABLE WHERE PORTAL_DM_TABLE.tableid = PORTAL_TABLE.tableid AND datamodelid = ? ORDER BY {InfoAreaId}"), dataModelId))
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    var tableInfo = new TableInfo
                    {
                        Id = row.GetInt32("tableid"),
                        InfoAreaId = row.GetString(Sql.InfoAreaIdSqlName(hierarchy.VerticalId)),
                        Name = row.GetString("tablename"),
                    };
                    // Assigning through the indexer means a repeated `tableid` overwrites the
                    // entry instead of throwing.
                    result[tableInfo.Id] = tableInfo;
                }
            }
            using (var dataTable = Connection.ExecuteQuery("SELECT tableid, count(*) As FieldCount FROM PORTAL_DM_FIELD WHERE datamodelid = ? GROUP BY tableid", dataModelId))
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    GetTableInfo(result, row, "PORTAL_DM_FIELD").FieldCount = row.GetInt32("FieldCount");
                }
            }
            // Counts model fields that are also used by any config in the hierarchy under a unit
            // type other than `DataModel`. For example, a table with 10 model fields, 3 of them
            // used elsewhere, ends with FieldCount 10 and UsedFieldCount 3.
            using (var dataTable = Connection.ExecuteQuery("SELECT tableid, count(*) As FieldCount FROM PORTAL_DM_FIELD WHERE datamodelid = ? AND EXISTS (SELECT * FROM PORTAL_FIELDUSAGE WHERE ConfigId IN " + Sql.InClause(hierarchy) + " AND PORTAL_FIELDUSAGE.tableid = PORTAL_DM_FIELD.tableid AND PORTAL_FIELDUSAGE.fieldid = PORTAL_DM_FIELD.fieldid AND PORTAL_FIELDUSAGE.UnitType <> 'DataModel') GROUP BY tableid", dataModelId))
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    GetTableInfo(result, row, "PORTAL_DM_FIELD").UsedFieldCount = row.GetInt32("FieldCount");
                }
            }
            using (var dataTable = Connection.ExecuteQuery("SELECT tableid, count(*) As RelCount FROM PORTAL_DM_RELATION WHERE datamodelid = ? GROUP BY tableid", dataModelId))
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    GetTableInfo(result, row, "PORTAL_DM_RELATION").RelationCount = row.GetInt32("RelCount");
                }
            }

            return result;
        }

        /// <summary>
        /// Looks up the summary made by the first query in `ReadTableInfos`. For an unknown id it
        /// logs a warning and returns a fresh `TableInfo` that is not added to the dictionary, so
        /// the count written to it is discarded.
        /// </summary>
        static TableInfo GetTableInfo(IReadOnlyDictionary<int, TableInfo> tableInfos, DataRow row, string tableName)
        {
            TableInfo result;
            var tableId = row.GetInt32("tableid");
            if (tableInfos.TryGetValue(tableId, out result) == false)
            {
                Log.Current.Warning(LogFacilities.Database, string.Format(CultureInfo.InvariantCulture, "table with id {0} referenced from {1} does not exist in PORTAL_TABLE", tableId, tableName));
                result = new TableInfo();
            }
            return result;
        }

        /// <summary>
        /// For each table, counts the distinct fields that configs in the hierarchy use, for this
        /// vertical or vertical 0, and leaves out `DataModel` usages and fields already in the
        /// model. The two arguments bind in the order of the placeholders: vertical id, then model
        /// id.
        /// </summary>
        public IDictionary<int, NewFields> ReadNewFields(IConfigAndVerticalIdHierarchy hierarchy, int dataModelId)
        {
            var result = new Dictionary<int, NewFields>();
            using (var dataTable = Connection.ExecuteQuery(Sql.VerticalSql(hierarchy.VerticalId, "SELECT PORTAL_FIELDUSAGE.tableid, {InfoAreaId}, tablename, count(distinct fieldid) As FieldCount FROM PORTAL_FIELDUSAGE, PORTAL_TABLE WHERE ConfigId IN " + Sql.InClause(hierarchy) + " AND (PORTAL_FIELDUSAGE.VerticalId = ? OR PORTAL_FIELDUSAGE.VerticalId = 0) AND PORTAL_FIELDUSAGE.tableid = PORTAL_TABLE.tableid "
                + " AND NOT PORTAL_FIELDUSAGE.fieldid IS NULL AND PORTAL_FIELDUSAGE.unittype<>'DataModel' AND NOT EXISTS "
                + " (SELECT * FROM PORTAL_DM_FIELD WHERE PORTAL_FIELDUSAGE.tableid = PORTAL_DM_FIELD.tableid "
                + "  AND PORTAL_FIELDUSAGE.fieldid = PORTAL_DM_FIELD.fieldid AND PORTAL_DM_FIELD.datamodelid = ?) GROUP BY"
                + " PORTAL_FIELDUSAGE.tableid, {InfoAreaId}, tablename ORDER BY {InfoAreaId}"), hierarchy.VerticalId, dataModelId))
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    result[row.GetInt32("tableid")] = new NewFields
                    {
                        InfoAreaId = row.GetString(Sql.InfoAreaIdSqlName(hierarchy.VerticalId)),
                        Name = row.GetString("tablename"),
                        FieldCount = row.GetInt32("FieldCount"),
                    };
                }
            }
            return result;
        }

        /// <summary>
        /// Every query in this class goes through this connection, so it must be set before any
        /// method is called.
        /// </summary>
        public IDatabaseConnection Connection { get; set; }

        public IDifferentiatorProvider EnterpriseDifferentiator { get; set; }

        public IDifferentiatorProvider ConfigurationFromDatabaseDifferentiator { get; set; }

        /// <summary>
        /// Per-table summary of a data model. The three counts stay 0 unless a count query returns
        /// a row for the table.
        /// </summary>
        public class TableInfo
        {
            public int Id { get; set; }

            public string InfoAreaId { get; set; }

            public string Name { get; set; }

            public int FieldCount { get; set; }

            public int UsedFieldCount { get; set; }

            public int RelationCount { get; set; }
        }

        /// <summary>
        /// Table that has used fields outside the model. It is keyed by `tableid` in the dictionary
        /// that `ReadNewFields` returns.
        /// </summary>
        public class NewFields
        {
            public string InfoAreaId { get; set; }

            public string Name { get; set; }

            public int FieldCount { get; set; }
        }
    }
}
