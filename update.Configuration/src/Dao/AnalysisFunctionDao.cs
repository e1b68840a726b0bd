/*
 * Reads, creates, copies, updates and deletes analysis functions stored per configuration in
 * portal_stat_function. All reads go through FindWhere, which fills entities through an entity
 * writer and then rewrites legacy function names in place. Each write first demands permission,
 * then runs inside a transaction. It re-reads the affected row with ReadById and records a
 * UnitHistory entry on the same connection before committing, so the change and its history entry
 * commit together.
 */
namespace update.Configuration.Dao {
    using update.Configuration.Entities;
    using System.Linq;
    using System;
    using System.Collections.Generic;
    using update.Configuration.Dao.Contracts;
    using update.Lib.Contracts;
    using update.Configuration.Data;
    using update.Configuration.Contracts;
    using update.Configuration.Security;
    using update.Lib;
    using update.Configuration.Contracts.Services;
    using update.Configuration.Lib;
    using AnalysisFunction = update.Configuration.Entities.AnalysisFunction;

    [Export(typeof(IFindDao<AnalysisFunction>), Scope = "$transient")]
    internal class AnalysisFunctionDao : SimpleDaoBase<AnalysisFunction> {
        /// <summary>
        /// Only the configuration id filters the rows, and the result is sorted by name.
        /// </summary>
        public override IEnumerable<AnalysisFunction> Find(IConfigAndVerticalId configAndVertical) {
            return FindWhere("configid = ?", configAndVertical.ConfigId);
        }

        /// <summary>
        /// Returns the first match, or null when no row has this id.
        /// </summary>
        public AnalysisFunction ReadById(int id) {
            return FindWhere("statfunctionid = ?", id).FirstOrDefault();
        }

        #region CUD
        /// <summary>
        /// Creates a new analysis function with the specified name in the configuration
        /// unless a function with that name already exists there.
        /// </summary>
        public void Create(IConfigId configId, string newName) {
            // Both the entity type and the target configuration must allow creation before
            // anything touches the database.
            Permission.DemandCreateAccess(typeof(AnalysisFunction));
            Permission.DemandCreateAccess(configId);

            using (var tx = Connection.BeginTransaction()) {
                // The duplicate-name check runs inside the transaction, before the insert.
                var existing = Connection.ExecuteQuery(
                    "SELECT statfunctionid FROM portal_stat_function WHERE configid = ? AND name = ?",
                    configId.ConfigId, newName);

                // When a function with this name already exists, nothing is inserted and no
                // history is written, but the transaction still commits and no error is raised.
                if (existing.IsEmpty()) {
                    var newId = Connection.ExecuteIdentityInsert(
                        "portal_stat_function",
                        "statfunctionid",
                        "name, configid",
                        " VALUES (", "?, ?)",
                        newName, configId.ConfigId
                        );
                    // The row is read back through FindWhere so the history entry records the
                    // stored values, including any rewritten function name.
                    var analysisFunction = ReadById(newId);

                    UnitHistory.AddCreate(Connection, analysisFunction);
                }
                tx.Commit();
            }
        }

        /// <summary>
        /// Copies an existing analysis function to another configuration.
        /// </summary>
        public void Copy(IConfigId configId, int sourceId) {
            Permission.DemandCreateAccess(typeof(AnalysisFunction));
            Permission.DemandCreateAccess(configId);

            using (var tx = Connection.BeginTransaction()) {
                // A copy is skipped when the target configuration already has a function whose
                // name matches the source function's name.
                var existing = Connection.ExecuteQuery(
                    "SELECT statfunctionid FROM portal_stat_function WHERE configid = ? AND name IN (SELECT name FROM portal_stat_function WHERE statfunctionid = ?)",
                    configId.ConfigId, sourceId);

                if (existing.IsEmpty()) {
                    // The insert selects name, functionname and description from the source row
                    // and puts the target configid in place of the source's.
                    var newId = Connection.ExecuteIdentityInsert(
                        "portal_stat_function",
                        "statfunctionid",
                        "name, functionname, description, configid",
                        "SELECT ",
                        "name, functionname, description, ? FROM portal_stat_function WHERE statfunctionid = ?",
                        configId.ConfigId, sourceId
                    );

                    // Both rows are read after the insert so the history can link the new entity
                    // to its source.
                    var sourceEntity = ReadById(sourceId);
                    var newEntity = ReadById(newId);
                    UnitHistory.AddCopy(Connection, newEntity, sourceEntity);
                }

                tx.Commit();
            }
        }

        /// <summary>
        /// Updates the specified entity.
        /// </summary>
        public void Update(AnalysisFunction entity, UnitHistoryInfo historyInfo = null) {
            Permission.DemandUpdateAccess(entity);

            using (var tx = Connection.BeginTransaction()) {
                // Only FunctionName and Description change. Name and configid stay as they were.
                const string statement = "UPDATE portal_stat_function SET FunctionName = ?, Description = ? WHERE statfunctionid = ?";
                Connection.ExecuteQuery(statement, entity.FunctionName, entity.Description, entity.Id);

                // Reassigning the parameter only affects this method. The caller's object is not
                // refreshed, and history receives the re-read row.
                entity = ReadById(entity.Id);

                UnitHistory.AddUpdate(Connection, entity, historyInfo);

                tx.Commit();
            }
        }

        /// <summary>
        /// Deletes an entity whose ID corresponds with the specified ID parameter from the database
        /// if it exists. 
        /// </summary>
        public void Delete(int id) {
            using (var tx = Connection.BeginTransaction()) {
                // The row is loaded first because the delete permission is checked against the
                // loaded entity. An unknown id deletes nothing, writes no history and still
                // commits.
                var analysisFunction = ReadById(id);

                if (analysisFunction != null) {
                    Permission.DemandDeleteAccess(analysisFunction);

                    Connection.ExecuteStatement(
                        "DELETE FROM portal_stat_function WHERE statfunctionid = ?",
                        id
                        );
                    UnitHistory.AddDelete(Connection, analysisFunction);
                }

                tx.Commit();
            }
        }
        #endregion

        /// <summary>
        /// Rewrites legacy function names in place. For example, "StatProcControl.Functions.Sum"
        /// becomes "u8.services.analyses.functions.Sum". Replace acts on every occurrence of the
        /// legacy text, not only the leading one.
        /// </summary>
        private static void BuildFunctions(IEnumerable<AnalysisFunction> functions) {
            if (functions == null) {
                return;
            }

            var legacyFunctions = functions.Where(
                function => function.FunctionName != null &&
                            function.FunctionName.StartsWith("StatProcControl.Functions.", StringComparison.CurrentCulture));

            // Because every read passes through here, callers only ever see the new prefix. Update
            // then stores whatever name the entity holds, so a rewritten name reaches the database
            // on the next update.
            foreach (var legacyFunction in legacyFunctions) {
                legacyFunction.FunctionName = legacyFunction.FunctionName.Replace("StatProcControl.Functions.", "u8.services.analyses.functions.");
            }
        }

        /// <summary>
        /// The where text is concatenated into the SQL. Its placeholders are bound in order from
        /// parameters.
        /// </summary>
        private IEnumerable<AnalysisFunction> FindWhere(string where, params object[] parameters) {
            var statement = "SELECT statfunctionid, name, functionname, description, configid" +
                " FROM portal_stat_function" +
                " WHERE " + where +
                " ORDER BY name";

            var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();

            EntityDataTools.Read<AnalysisFunction>(Connection.ExecuteQuery(statement, parameters), entityWriter);
            var result = entityWriter.GetRootCollectionOrEmpty<AnalysisFunction>();

            BuildFunctions(result);

            return result;
        }
    }
}
