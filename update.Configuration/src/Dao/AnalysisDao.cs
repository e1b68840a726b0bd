/*
 * Loads and stores analysis definitions that are spread over a parent table, portal_stat, and four
 * child tables, all keyed by statid. Reading runs one query per table into a shared entity writer;
 * BuildAnalyses then hangs each child row on the parent with the same id. Writing inserts the
 * parent row first, then children through CreateTables, CreateValues and CreateDefaultValues,
 * which Update also reuses after DeleteChildRelations has cleared the old rows. Copy operations
 * duplicate rows server-side with INSERT ... SELECT, then read both analyses back to record a
 * history entry. Most methods share the base class Connection; UpdateMigrationVersion and
 * ReadAnalysisByEntityIds open their own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Data;
using update.Configuration.Dao.Contracts;

using update.Configuration.Entities;
using update.Configuration.Exceptions;
using update.Configuration.Lib;
using update.Configuration.Security;
using update.Lib.Contracts;


using Linq = System.Linq;
using Analysis = update.Configuration.Entities.Analysis;
using AnalysisDefaultValue = update.Configuration.Entities.AnalysisDefaultValue;
using AnalysisValue = update.Configuration.Entities.AnalysisValue;
using AnalysisField = update.Configuration.Entities.AnalysisField;

namespace update.Configuration.Dao
{
    /// <summary>
    /// Data access for analyses, exported under two DAO contracts with a transient scope. Its
    /// queries address rows by config id and vertical id, where vertical 0 acts as the shared
    /// fallback for every vertical.
    /// </summary>
    [Export(typeof(IFindDao<Analysis>), Scope = "$transient")]
    [Export(typeof(IReadByNameDao<Analysis>), Scope = "$transient")]
    internal class AnalysisDao : SimpleDaoBase<Analysis>, IReadByIdDao<Analysis>
    {
        /// <summary>
        /// Read once at construction and then fixed for the instance's lifetime. When false, every
        /// migrationVersion write in this class stores 0 instead of the entity's value.
        /// </summary>
        public bool IsEnterpriseVersion { get; private set; }
        
        public AnalysisDao():base()
        {
            this.IsEnterpriseVersion = update.Lib.ComponentModel.Application.IsEnterpriseVersion;
        }
       
        
        /// <summary>
        /// Without buildAnalysis the result holds only portal_stat columns, and its Tables, Values
        /// and DefaultValues stay unset. With it, the row's own config and vertical plus its id are
        /// fed back into Find, which reloads it with all children. Returns null when no row has
        /// that statid.
        /// </summary>
        public Analysis ReadById(int id, bool buildAnalysis = false)
        {
            DataTable table = Connection.ExecuteQuery("SELECT * FROM portal_stat WHERE statid = ?", id);
            if(table.IsEmpty())
                return null;

            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(table, writer, new EntityReaderInfo<Analysis>());
            Analysis analysis = writer.GetRootCollectionOrEmpty<Analysis>().FirstOrDefault();
            // The rebuild goes through Find, so the returned instance is a new object and also
            // passes through the enterprise filter there. If that filter drops it, FirstOrDefault
            // yields null even though the row exists.
            return !buildAnalysis || analysis == null ? analysis : this.Find(new ConfigAndVerticalId()
            {
                ConfigId = analysis.ConfigId,
                VerticalId = analysis.VerticalId
            }, analysis.Id).FirstOrDefault();
        }

        /// <summary>
        /// The config and vertical argument is ignored, and the result is the unbuilt form, without
        /// child collections.
        /// </summary>
        public Analysis ReadById(IConfigAndVerticalId configAndVertical, int id)
        {
            return ReadById(id);
        }
       
        /// <summary>
        /// -1 disables the statid restriction, so every analysis visible to this config and
        /// vertical is loaded.
        /// </summary>
        public override IEnumerable<Analysis> Find(IConfigAndVerticalId configAndVertical)
        {
            return this.Find(configAndVertical, -1);
        }

        /// <summary>
        /// Loads analyses for one config in five queries that share one writer: parents, tables
        /// joined with fields, default values, and values. BuildAnalyses then wires the children to
        /// their parents. A positive statid narrows every query to that analysis; zero or negative
        /// loads all of them.
        /// </summary>
        private IEnumerable<Analysis> Find(IConfigAndVerticalId configAndVertical, int statid = -1)
        {
            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

            // The id is an int and is formatted into the text, giving for example "statId = 12
            // AND", which sits in front of the configid condition in the WHERE clause below.
            string statClause = statid > 0 ? string.Format("statId = {0} AND", statid) : string.Empty;

            // The parent query matches the requested vertical or the shared vertical 0. Sorting by
            // name and then verticalid DESC places the vertical-specific row of a name ahead of
            // its shared row.
            DataTable analysisIdTable = Connection
                .ExecuteQuery(
                    string.Format("SELECT * FROM portal_stat WHERE {0} configid = ? AND (verticalid = ? OR verticalid = 0) ORDER BY name, verticalid DESC", 
                    statClause),
                    configAndVertical.ConfigId, 
                    configAndVertical.VerticalId);

            int nameColumnIndex = analysisIdTable.ToColumnIndex("name");
            // The predicate accepts a row only when its name differs from the previous row's. With
            // rows ("Sales", vertical 3) and ("Sales", vertical 0), only the vertical-3 row
            // becomes an Analysis, so a vertical override hides the shared one.
            EntityDataTools.Read<Analysis>(analysisIdTable, writer, (row, previousRow) => previousRow == null || !object.Equals(previousRow[nameColumnIndex], row[nameColumnIndex]));

            // portal_stat_table, portal_stat_field
            string analysisIdsClause = statid > 0 ? string.Format("(SELECT statid FROM portal_stat WHERE statid = {0} AND configid = ? AND (verticalid = ? OR verticalid = 0))", statid) :
                                        "(SELECT statid FROM portal_stat WHERE configid = ? AND (verticalid = ? OR verticalid = 0))";
            // Both branches run the same outer join; Oracle gets the (+) syntax. Either way a
            // table with no field rows still yields one row, with null field columns. The child
            // queries match statids through analysisIdsClause, which includes shared rows that the
            // name de-duplication skipped. BuildAnalyses later drops those children because their
            // parent is not in its dictionary.
            if(Database.IsOracle)
            {
                analysisIdTable = Connection.ExecuteQuery(
                    "SELECT portal_stat_table.statid, portal_stat_table.tableid, portal_stat_table.infoareaid, portal_stat_table.occurrence, " +
                    "portal_stat_field.fieldid, portal_stat_field.default_start, portal_stat_field.default_end, portal_stat_field.flags, portal_stat_field.slices, portal_stat_field.listcolnr, portal_stat_field.listwidth, portal_stat_field.options, portal_stat_field.StatCategory " +
                    "FROM portal_stat_table, portal_stat_field " +
                    "WHERE portal_stat_table.statid = portal_stat_field.statid(+) " +
                    "AND portal_stat_table.tableid = portal_stat_field.tableid(+) " +
                    "AND portal_stat_table.statid IN " + analysisIdsClause + 
                    "ORDER BY portal_stat_table.statid, portal_stat_table.tableid, portal_stat_field.fieldid",
                    configAndVertical.ConfigId, configAndVertical.VerticalId);

            }
            else
            {
                analysisIdTable = Connection.ExecuteQuery(
                "SELECT portal_stat_table.statid, portal_stat_table.tableid, portal_stat_table.infoareaid, portal_stat_table.occurrence, "+
                "portal_stat_field.fieldid, portal_stat_field.default_start, portal_stat_field.default_end, portal_stat_field.flags, portal_stat_field.slices, portal_stat_field.listcolnr, portal_stat_field.listwidth, portal_stat_field.options, portal_stat_field.StatCategory "+
                "FROM portal_stat_table LEFT OUTER JOIN portal_stat_field ON portal_stat_table.statid = portal_stat_field.statid AND portal_stat_table.tableid = portal_stat_field.tableid " +
                "WHERE portal_stat_table.statid IN " + analysisIdsClause + 
                "ORDER BY portal_stat_table.statid, portal_stat_table.tableid, portal_stat_field.fieldid",
                configAndVertical.ConfigId, configAndVertical.VerticalId);
               

            }
            // Builds the key from statid and tableid, the first two selected columns. Rows
            // (7,1,fieldA) and (7,1,fieldB) both give "7,1", so they become one AnalysisTable
            // carrying two AnalysisField children. The ORDER BY keeps those rows adjacent.
            Func<DataRow, object> CreateTableKey = (row) => Convert.ToString(row[0], CultureInfo.CurrentCulture) + "," +
                            Convert.ToString(row[1], CultureInfo.CurrentCulture);

            // The table reader uses the composite key; fields are read as the second level under
            // each table.
            EntityDataTools.Read(
                analysisIdTable, 
                writer, 
                new EntityReaderInfo<AnalysisTable>() { KeyBuilder = CreateTableKey }, 
                new EntityReaderInfo<AnalysisField>());

            // portal_stat_defaultvalue
            analysisIdTable = Connection.ExecuteQuery(
                "SELECT statid, defaultvalueid, stattype, tableid, fieldid, valuename, categoryname FROM portal_stat_defaultvalue WHERE statid IN " + analysisIdsClause + " ORDER BY statid, defaultvalueid",
                configAndVertical.ConfigId, configAndVertical.VerticalId);

            // Rows arrive ordered by statid and defaultvalueid, so each analysis receives its
            // default values in id order.
            EntityDataTools.Read<AnalysisDefaultValue>(analysisIdTable, writer);

            // portal_stat_value
            analysisIdTable = Connection.ExecuteQuery(
                 "SELECT statid, valueid, valuename, valuetype, parameter, textgroupid, textid, fixedstattype, options FROM portal_stat_value WHERE statid IN "+ analysisIdsClause + " ORDER BY statid, valueid",
                configAndVertical.ConfigId, configAndVertical.VerticalId);

            // Rows arrive ordered by statid and valueid, so values attach in id order.
            EntityDataTools.Read<AnalysisValue>(analysisIdTable, writer);

            // build analyses
            IEntityCollection<Analysis> analyses = writer.GetRootCollectionOrEmpty<Analysis>();
            // Any of the child collections may be null when its query returned nothing.
            // BuildAnalyses skips a null collection, leaving that property unset on every
            // analysis.
            BuildAnalyses(analyses, writer.GetRootCollectionOrNull<AnalysisTable>(), writer.GetRootCollectionOrNull<AnalysisDefaultValue>(), writer.GetRootCollectionOrNull<AnalysisValue>());

            // The result is whatever EnterpriseDifferentiator.Filter returns for the built
            // collection, not the collection itself.
            return EnterpriseDifferentiator.Filter(analyses);
        }

        /// <summary>
        /// Resolves a name to its id, options and owning config. The cast requires sourceConfig to
        /// actually be a Configuration, otherwise it throws InvalidCastException. With the default
        /// scope, every config id in the hierarchy is searched; ThisConfigurationOnly restricts the
        /// search to sourceConfig's own config id.
        /// </summary>
        public AnalysisKey NameToKey(IConfigAndVerticalId sourceConfig, string name, EntityLookupScope scope = EntityLookupScope.ThisOrParentConfiguration)
        {
            Configuration config = (Configuration)sourceConfig;
            IDatabaseConnection conn = this.Connection;
            // Both queries sort by configid DESC, then verticalid DESC. The first row therefore
            // comes from the highest config id in the searched set, and within that config a
            // vertical-specific row beats a vertical-0 row. Parameter order differs per branch:
            // the hierarchy branch binds vertical and name, the other binds vertical, config and
            // name.
            DataTable table = scope != EntityLookupScope.ThisConfigurationOnly ? conn.ExecuteQuery("SELECT statid, options, configid FROM portal_stat WHERE (verticalid = ? OR verticalid = 0) AND configid IN " + Sql.InClause((IConfigIdHierarchy)config.Hierarchy) + " AND name = ? ORDER BY configid DESC, verticalid DESC", sourceConfig.VerticalId, name) : conn.ExecuteQuery("SELECT statid, options, configid FROM portal_stat WHERE (verticalid = ? OR verticalid = 0)AND configid = ? AND name = ? ORDER BY configid DESC, verticalid DESC", sourceConfig.VerticalId, sourceConfig.ConfigId, name);
            // No match returns null rather than throwing.
            if (table.Rows.Count <= 0)
                return null;
            DataRow row = table.Rows[0];
            int unitId = row.GetInt32(0);
            // A null options column is read as 0, which means no AnalysisOptions flags are set.
            AnalysisOptions analysisOptions = (AnalysisOptions)row.GetInt32(1, 0);
            return new AnalysisKey()
            {
                ConfigId = row.GetInt32(2),
                Options = analysisOptions,
                UnitId = unitId
            };
        }



        /// <summary>
        /// Inside one transaction, this adds an analysis named analysisName to the target config
        /// and vertical, but only when no row with that name already exists there. A positive
        /// sourceAnalysisId copies that analysis and all its children under the new name; zero or
        /// negative creates an empty analysis. When the name already exists, nothing is written and
        /// the empty transaction still commits.
        /// </summary>
        public void CreateOrCopy(IConfigAndVerticalId configAndVerticalId, string analysisName, int sourceAnalysisId)
        {
            Permission.DemandCreateAccess(typeof(Analysis));
            Permission.DemandCreateAccess(configAndVerticalId);
            using (IDatabaseTransaction transaction = Connection.BeginTransaction())
            {
                // The existence check matches the exact vertical id, so a same-named row under
                // shared vertical 0 does not stop the insert.
                if (this.Connection.ExecuteQuery("SELECT statid FROM portal_stat WHERE verticalid = ? AND configid = ? AND name = ?", configAndVerticalId.VerticalId, configAndVerticalId.ConfigId, analysisName).IsEmpty())
                {
                    if (sourceAnalysisId > 0)
                    {
                        // Copies every parent column from the source row except name, vertical and
                        // config, which come from the parameters. The returned identity is the
                        // statid of the new row.
                        int newId = this.Connection.ExecuteIdentityInsert("portal_stat", "statid",
                                @"name, queryname, verticalid, configid, maxbars, defaulttype, flags, options, processid, description",
                                " SELECT ", @"?, queryname, ?, ?, maxbars, defaulttype, flags, options, processid, description FROM portal_stat WHERE statid = ?",
                                analysisName, configAndVerticalId.VerticalId, configAndVerticalId.ConfigId, sourceAnalysisId);

                        // Each child insert replaces statid with newId and copies the rest of the
                        // row. A sourceAnalysisId with no children simply copies zero rows.
                        this.Connection.ExecuteStatement("INSERT INTO portal_stat_defaultvalue (statid, defaultvalueid, stattype, tableid, fieldid, valuename) SELECT  ?, defaultvalueid, stattype, tableid, fieldid, valuename FROM portal_stat_defaultvalue WHERE statid = ?", newId, sourceAnalysisId);

                        this.Connection.ExecuteStatement("INSERT INTO portal_stat_value (statid, valueid, valuename, valuetype, parameter, textgroupid, textid, fixedstattype, options) SELECT ?, valueid, valuename, valuetype, parameter, textgroupid, textid, fixedstattype, options FROM portal_stat_value WHERE statid = ?", newId, sourceAnalysisId);

                        this.Connection.ExecuteStatement("INSERT INTO portal_stat_table (statid, tableid, infoareaid, occurrence) SELECT ?, tableid, infoareaid, occurrence FROM portal_stat_table WHERE statid = ?", newId, sourceAnalysisId);

                        this.Connection.ExecuteStatement("INSERT INTO portal_stat_field (statid, tableid, fieldid, default_start, default_end, flags, slices, listcolnr, listwidth, options, StatCategory) SELECT ?, tableid, fieldid, default_start, default_end, flags, slices, listcolnr, listwidth, options, StatCategory FROM portal_stat_field WHERE statid = ?", newId, sourceAnalysisId);

                        // Both reads come back unbuilt, without children, and are taken inside the
                        // open transaction so the new row is visible.
                        var oldAnalysis = this.ReadById(sourceAnalysisId);
                        var newAnalysis = this.ReadById(newId);
                        UnitHistory.AddCopy(this.Connection, newAnalysis, oldAnalysis);
                    }
                    else
                    {
                        // The minimal row stores a null queryname and the literal options value
                        // 512 + 256 + 1, which is 769.
                        int newId = this.Connection.ExecuteIdentityInsert("portal_stat", "statid", "name, queryname, verticalid, options, configid", " VALUES (", "?,null,?,512 + 256 + 1,?)", analysisName, configAndVerticalId.VerticalId, configAndVerticalId.ConfigId);
                        var newAnalysis = this.ReadById(newId);
                        UnitHistory.AddCreate(this.Connection, newAnalysis);
                    }
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Copies an analysis to config-vertical
        /// </summary>
        public void Copy(IConfigAndVerticalId configAndVerticalId, int sourceAnalysisId)
        {
            Permission.DemandCreateAccess(typeof(Analysis));
            Permission.DemandCreateAccess(configAndVerticalId);
            using (IDatabaseTransaction transaction = Connection.BeginTransaction())
            {
                // The name comes from a subquery on sourceAnalysisId. If that id does not exist,
                // the subquery is empty, the check passes, and the INSERT ... SELECT below inserts
                // nothing.
                if (Connection.ExecuteQuery(
                        "SELECT statid FROM portal_stat WHERE verticalid = ? AND configid = ? AND name IN (SELECT name FROM portal_stat WHERE statid = ?)", configAndVerticalId.VerticalId, configAndVerticalId.ConfigId, sourceAnalysisId).IsEmpty())
                {
                    // Same column list as in CreateOrCopy, except that name is taken from the
                    // source row instead of a parameter.
                    int newId = Connection.ExecuteIdentityInsert(
                        "portal_stat",
                        "statid", 
                        "name, queryname, verticalid, configid, maxbars, defaulttype, flags, options, processid, description",
                        " SELECT ",
                        "name, queryname, ?, ?, maxbars, defaulttype, flags, options, processid, description FROM portal_stat WHERE statid = ?", 
                        configAndVerticalId.VerticalId, configAndVerticalId.ConfigId, sourceAnalysisId);

                    // The children are copied in a different order than in CreateOrCopy. None of
                    // these INSERTs reads the rows written by the others.
                    Connection.ExecuteStatement(
                        "INSERT INTO portal_stat_table (statid, tableid, infoareaid, occurrence) SELECT ?, tableid, infoareaid, occurrence FROM portal_stat_table WHERE statid = ?", 
                       newId, sourceAnalysisId);

                    Connection.ExecuteStatement(
                        "INSERT INTO portal_stat_field (statid, tableid, fieldid, default_start, default_end, flags, slices, listcolnr, listwidth, options, StatCategory) SELECT ?, tableid, fieldid, default_start, default_end, flags, slices, listcolnr, listwidth, options, StatCategory FROM portal_stat_field WHERE statid = ?", 
                        newId, sourceAnalysisId);

                    Connection.ExecuteStatement(
                        "INSERT INTO portal_stat_defaultvalue (statid, defaultvalueid, stattype, tableid, fieldid, valuename) SELECT ?, defaultvalueid, stattype, tableid, fieldid, valuename FROM portal_stat_defaultvalue WHERE statid = ?", 
                        newId, sourceAnalysisId);

                    Connection.ExecuteStatement(
                        "INSERT INTO portal_stat_value (statid, valueid, valuename, valuetype, parameter, textgroupid, textid, fixedstattype, options) SELECT ?, valueid, valuename, valuetype, parameter, textgroupid, textid, fixedstattype, options FROM portal_stat_value WHERE statid = ?",
                        newId, sourceAnalysisId);

                    // Records the copy in history, using the unbuilt parent rows read inside the
                    // transaction.
                    var oldAnalysis = this.ReadById(sourceAnalysisId);
                    var newAnalysis = this.ReadById(newId);
                    UnitHistory.AddCopy(this.Connection, newAnalysis, oldAnalysis);
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Inserts a new analysis and its children. Unlike the other write methods, it opens no
        /// transaction and writes no history entry, so those are left to the caller.
        /// </summary>
        public void Create(Analysis entity)
        {
            Permission.DemandCreateAccess(entity);

            IDatabaseConnection conn = Connection;
            // defaulttype is taken from the first default value's AnalysisType. For example,
            // DefaultValues[0] of type "count" stores "count"; a null or empty DefaultValues
            // stores "sum".
            string defaultType = entity.DefaultValues != null && entity.DefaultValues.Count > 0 ? ((AnalysisDefaultValue)entity.DefaultValues[0]).AnalysisType : "sum";
            // The last placeholder receives the migration version only in the enterprise edition,
            // and 0 otherwise.
            int id = conn.ExecuteIdentityInsert("portal_stat", "statid",
                @"name, queryname, maxbars, defaulttype, flags, options, verticalid, configid, new, upd, UserName, description, migrationVersion", "VALUES (", "?,?,?,?,?,?,?,?,?,?,?,?,?)",
                entity.Name, entity.QueryName, entity.MaxBars, defaultType, entity.Flags, entity.Options, entity.VerticalId, entity.ConfigId,
                Sql.Value(entity.CreationTime), Sql.Value(entity.LastWriteTime), entity.UserName, entity.Description,
                this.IsEnterpriseVersion ? entity.MigrationVersion : 0);
            // The generated id is applied to the entity before any children are written. The child
            // inserts still write each child's own AnalysisId property, so children must carry the
            // new id when they reach the CreateTables, CreateValues and CreateDefaultValues calls.
            entity.SetId(id);

            CreateTables(entity);
            CreateValues(entity);
            CreateDefaultValues(entity);


        }

        /// <summary>
        /// Rewrites the parent's columns and replaces all its children inside one transaction.
        /// name, verticalid and configid are not in the SET list, so an entity cannot be renamed or
        /// moved here.
        /// </summary>
        public void Update(Analysis entity, UnitHistoryInfo historyInfo = null)
        {
            Permission.DemandUpdateAccess(entity);

            using (IDatabaseTransaction transaction = Connection.BeginTransaction())
            {
                // Negative MaxBars, Options and Flags values are passed through Sql.NullIfNegative
                // before they are written. LastWriteTime and UserName are refreshed on every call.
                Connection.ExecuteStatement(
                    "UPDATE portal_stat SET queryname = ?, maxbars = ?, defaulttype = ?, options = ?, flags = ?, processid = ?, description = ?, migrationVersion = ?, upd = ?, UserName = ? WHERE statid = ?",
                    entity.QueryName, Sql.NullIfNegative(entity.MaxBars), entity.DefaultType, Sql.NullIfNegative(entity.Options), Sql.NullIfNegative(entity.Flags), Sql.CrmProcessId(entity.ProcessId), entity.Description, this.IsEnterpriseVersion ? entity.MigrationVersion : 0,
                    Sql.Value(entity.LastWriteTime), entity.UserName, entity.Id);

                // Deleting before re-inserting turns the children into an exact replacement: rows
                // missing from the entity disappear, and re-inserted keys cannot collide with old
                // ones.
                DeleteChildRelations(entity.Id);

                CreateTables(entity);
                CreateValues(entity);
                CreateDefaultValues(entity);

                // The history entry receives the freshly read row, which is unbuilt, not the
                // entity that was passed in.
                entity = this.ReadById(entity.Id);
                UnitHistory.AddUpdate(this.Connection, entity, historyInfo);

                transaction.Commit();
            }
        }

        /// <summary>
        /// The row is read first so that permission checks and history use the stored entity. An
        /// unknown id writes nothing and still commits.
        /// </summary>
        public void Delete(int id)
        {
            using (IDatabaseTransaction transaction = Connection.BeginTransaction())
            {
                Analysis entity = ReadById(id);
                if (entity != null)
                {
                    Permission.DemandDeleteAccess(entity);

                    // Children go before the parent row, so no child is left pointing at a deleted
                    // statid.
                    DeleteChildRelations(id);

                    Connection.ExecuteStatement("DELETE FROM portal_stat WHERE statid = ?", id);

                    UnitHistory.AddDelete(this.Connection, entity);
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Deletes by name within the exact config and vertical, and returns the deleted statid, or
        /// 0 when no row matches. If several rows match, only the first returned row is considered.
        /// </summary>
        public int Delete(IConfigAndVerticalId targetConfig, string name)
        {
            DataTable table = this.Connection.ExecuteQuery("SELECT statid, options FROM portal_stat WHERE verticalid = ? AND configid = ? AND name = ?", targetConfig.VerticalId, targetConfig.ConfigId, name);
            if(table == null || table.Rows.Count == 0)
            {
                return 0;
            }

            var row = table.Rows[0];
            var options = row.GetInt32("options", 0);
            // Any analysis with the DataAdminOnly bit set throws
            // ConfigurationItemIsReadOnlyException before anything is deleted.
            if ((options & (int)AnalysisOptions.DataAdminOnly) >= 1)
            {
                throw new ConfigurationItemIsReadOnlyException("Readonly");
            }

            int analysisId = row.GetInt32("statid");
            // Deletion and its permission check happen in Delete(int), inside its own transaction.
            this.Delete(analysisId);

            return analysisId;
        }

        /// <summary>
        /// Writes one portal_stat_table row per table, followed by that table's field rows. A null
        /// Tables collection writes nothing, and a table with null Fields gets its table row only.
        /// </summary>
        private void CreateTables(Analysis analysis)
        {
            if (analysis.Tables == null)
                return;

            IDatabaseConnection conn = Connection;
            foreach(AnalysisTable table in analysis.Tables)
            {
                // The column tableid receives AnalysisTableId and infoareaid receives TableId; the
                // readback in Find maps these columns in the other direction.
                conn.ExecuteStatement("INSERT INTO portal_stat_table (statid, tableid, infoareaid, occurrence) " +
                    "VALUES (?,?,?,?)", table.AnalysisId, table.AnalysisTableId, table.TableId, table.Occurrence);

                if (table.Fields == null)
                    continue;

                foreach (AnalysisField field in table.Fields)
                {
                    // Field options are written here, as the copy paths also copy them.
                    conn.ExecuteStatement("INSERT INTO portal_stat_field (statid, tableid, fieldid, flags, default_start, default_end, slices, listcolnr, listwidth, options, StatCategory) " +
                        "VALUES (?,?,?,?,?,?,?,?,?,?,?)", field.AnalysisId, field.AnalysisTableId, field.FieldId, field.Flags, field.DefaultStart, field.DefaultEnd, Sql.NullIfNegative(field.Slices), Sql.NullIfNegative(field.ListColumnNo), 
                        Sql.NullIfNegative(field.ListWidth), field.Options, Sql.NullIfEmpty(field.AnalysisCategoryName));
                }
            }
        }

        /// <summary>
        /// Writes one portal_stat_value row per value. Formula is stored in the parameter column,
        /// and empty strings go through Sql.NullIfEmpty before they are written.
        /// </summary>
        private void CreateValues(Analysis analysis)
        {
            if (analysis.Values == null)
                return;

            IDatabaseConnection conn = Connection;
            foreach (AnalysisValue value in analysis.Values)
            {
                conn.ExecuteStatement("INSERT INTO portal_stat_value (statid, valueid, valuename, valuetype, parameter, textgroupid, textid, fixedstattype, options) " +
                    "VALUES(?,?,?,?,?,?,?,?,?)", 
                    value.AnalysisId, value.AnalysisValueId, value.ValueName, value.ValueType, Sql.NullIfEmpty(value.Formula), Sql.TextGroupId(value.TextGroupId), Sql.TextId(value.TextId), 
                    Sql.NullIfEmpty(value.FixedAnalysisType), Sql.NullIfEmpty(value.Options));
            }
        }

        /// <summary>
        /// Writes one portal_stat_defaultvalue row per entry. Negative table and field ids go
        /// through Sql.NullIfNegative, and categoryname is not written here.
        /// </summary>
        private void CreateDefaultValues(Analysis analysis)
        {
            if (analysis.DefaultValues == null)
                return;

            IDatabaseConnection conn = Connection;
            foreach (AnalysisDefaultValue defaultValue in analysis.DefaultValues)
            {
                conn.ExecuteStatement("INSERT INTO portal_stat_defaultvalue (statid, defaultvalueid, stattype, tableid, fieldid, valuename) " +
                    "VALUES (?,?,?,?,?,?)", 
                    defaultValue.AnalysisId, defaultValue.AnalysisDefaultValueId, defaultValue.AnalysisType, Sql.NullIfNegative(defaultValue.AnalysisTableId), Sql.NullIfNegative(defaultValue.FieldId), 
                    Sql.NullIfEmpty(defaultValue.ValueName));
            }
        }

        /// <summary>
        /// Removes every child row of one analysis and leaves the portal_stat row in place. Fields
        /// are deleted before tables, the reverse of insertion order, which mirrors how fields hang
        /// under tables.
        /// </summary>
        private void DeleteChildRelations(int analysisId)
        {
            IDatabaseConnection conn = this.Connection;
            conn.ExecuteStatement("DELETE FROM portal_stat_field WHERE statid = ?", analysisId);
            conn.ExecuteStatement("DELETE FROM portal_stat_table WHERE statid = ?", analysisId);
            conn.ExecuteStatement("DELETE FROM portal_stat_value WHERE statid = ?", analysisId);
            conn.ExecuteStatement("DELETE FROM portal_stat_defaultvalue WHERE statid = ?", analysisId);
        }

        /// <summary>
        /// Attaches the children to their parents by AnalysisId. ToDictionary throws on duplicate
        /// analysis ids. Children whose id has no parent in the dictionary are dropped, and a child
        /// collection is only created when at least one child arrives for it.
        /// </summary>
        private static void BuildAnalyses(IEnumerable<Analysis> analyses, IEnumerable<AnalysisTable> tables, IEnumerable<AnalysisDefaultValue> defaultValues, IEnumerable<AnalysisValue> values)
        {
            if (analyses == null)
                return;

            // build dictionary for analyses
            Dictionary<int, Analysis> analysisDictionary = analyses.ToDictionary((a) => a.Id);

            // assign tables
            if (tables != null)
            {
                foreach (AnalysisTable table in tables)
                {
                    Analysis analysis;
                    // This lookup is where the children of shared-vertical rows that Find
                    // de-duplicated away get discarded.
                    if (analysisDictionary.TryGetValue(table.AnalysisId, out analysis))
                    {
                        if (analysis.Tables == null)
                            analysis.Tables = EntityCollection.Create<AnalysisTable>();

                        analysis.Tables.Add(table);
                    }
                }
            }

            // assign values
            if (values != null)
            {
                foreach (AnalysisValue value in values)
                {
                    Analysis analysis;
                    if (analysisDictionary.TryGetValue(value.AnalysisId, out analysis))
                    {
                        if (analysis.Values == null)
                            analysis.Values = EntityCollection.Create<AnalysisValue>();

                        analysis.Values.Add(value);
                    }
                }
            }

            // assign default values
            if (defaultValues != null)
            {
                foreach (AnalysisDefaultValue value in defaultValues)
                {
                    Analysis analysis;
                    if (analysisDictionary.TryGetValue(value.AnalysisId, out analysis))
                    {
                        if (analysis.DefaultValues == null)
                            analysis.DefaultValues = EntityCollection.Create<AnalysisDefaultValue>();

                        analysis.DefaultValues.Add(value);
                    }
                }
            }
        }

        /// <summary>
        /// Uses a newly opened connection with its own transaction, so this commit does not join a
        /// transaction already open on Connection. Outside the enterprise edition, 0 is stored
        /// whatever version is passed in.
        /// </summary>
        public void UpdateMigrationVersion(int entityId, int analysisMigrationVersion)
        {
            using (var conn = Database.OpenConnection())
            {
                using (IDatabaseTransaction transaction = conn.BeginTransaction())
                {
                    conn.ExecuteStatement("UPDATE PORTAL_STAT SET migrationVersion = ? WHERE statid = ?", 
                        this.IsEnterpriseVersion ? analysisMigrationVersion : 0, entityId); 
                    transaction.Commit();
                }
            }
        }

        
        /// <summary>
        /// Returns null for a null or empty id list. Otherwise it returns a list, possibly empty,
        /// holding only the ids that exist, in the order the database returns them, since the query
        /// has no ORDER BY.
        /// </summary>
        public IReadOnlyList<UnitListItem> ReadAnalysisByEntityIds(IReadOnlyList<long> entityIds)
        {
            if (entityIds == null || !entityIds.Any())
            {
                return null;
            }

            var result = new List<UnitListItem>();

            using (var conn = Database.OpenConnection())
            {
                // The ids are numeric, and joining them produces a list such as "3,7,9" that is
                // placed directly inside IN (...).
                var ids = string.Join(",", entityIds);
                DataTable table = conn.ExecuteQuery(
                    "SELECT statid,name,options,New,Upd,UserName,migrationVersion FROM portal_stat WHERE statid in (" + ids + ")");

                foreach (DataRow row in table.Rows)
                {
                    // Column values are read through name-based row helpers. The values are copied
                    // as they are stored, with no option filtering, so the list reflects the rows
                    // exactly as they sit in portal_stat.
                    var item = new UnitListItem()
                    {
                        CreationTime = row.GetDateTime("New"),
                        EntityId = row.GetInt32("statid"),
                        Name = row.GetString("name"),
                        LastWriteTime = row.GetDateTime("Upd"),
                        MigrationVersion = row.GetInt32("migrationVersion"),
                        Options = row.GetInt32("options"),
                        UserName = row.GetString("UserName")
                    };
                    
                    result.Add(item);
                }
            }

            return result;

        }

        
    }
}
