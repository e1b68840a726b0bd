/*
 * Reads and writes saved query definitions stored as a portal_query header row plus child rows in
 * portal_query_infoarea, portal_query_fields, portal_query_sortfields, portal_query_filter and
 * portal_query_filtervalues. Write methods (Create, Update, Copy, Delete) each run inside a
 * transaction on Connection, check permissions, change the header and then the child rows, read
 * the result back through ReadById and record unit history before committing. Reads fill an
 * IEntityWriter with flat rows (ReadSingle or ReadAll plus ReadChildEntities), and BuildQueries
 * then links info areas to queries and fields, sort fields and filters to info areas. LazyLoad
 * decides whether child rows are read at all, and derived classes supply DefaultCondition, which
 * is pasted into several WHERE clauses.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Exceptions;
using update.Configuration.Lib;
using update.Configuration.Security;
using update.Lib.ComponentModel;
using update.Lib.Collections;
using update.Lib.Contracts.Annotations;
using update.Configuration.Dao;
using QuerySortField = update.Configuration.Entities.QuerySortField;

#endregion

namespace update.Configuration.Dao
{
    /// <summary>
    /// Base DAO for query units; a derived class must supply DefaultCondition and set Connection
    /// before any member that uses it is called.
    /// </summary>
    internal abstract class QueryDaoBase
    {
        /// <summary>
        /// When true, ReadById loads only the portal_query header row, and BuildQueries then gives
        /// the query an empty InfoAreas collection.
        /// </summary>
        public bool LazyLoad { get; set; }
        /// <summary>
        /// Shared by every member except UpdateMigrationVersion and ReadQueriesByEntityIds, which
        /// open their own connection through Database.OpenConnection.
        /// </summary>
        public IDatabaseConnection Connection { get; set; }
        /// <summary>
        /// Captured once in the constructor; when false, every write of the migrationVersion column
        /// stores 0 instead of the entity's value.
        /// </summary>
        public bool IsEnterpriseVersion { get; private set; }
        /// <summary>
        /// SQL fragment appended verbatim after "AND" in the duplicate-name checks and in both
        /// ReadAll overloads; NameToKey and ReadByName do not apply it.
        /// </summary>
        protected abstract string DefaultCondition { get; }

        protected QueryDaoBase()
        {
            IsEnterpriseVersion = Application.IsEnterpriseVersion;
        }

        /// <summary>
        /// Resolves a query name to its key (id, isprivate options, config id) without loading the
        /// query; returns null for a null source or when no row matches, and scope picks which
        /// configurations are searched.
        /// </summary>
        public QueryKey NameToKey(IConfigAndVerticalIdHierarchy source, string name, EntityLookupScope scope = EntityLookupScope.ThisOrParentConfiguration)
        {
            if (source == null)
                return null;

            IDatabaseConnection connection = Connection;
            DataTable queryTable;
            DataRow queryRow;
            if (scope == EntityLookupScope.ParentConfigurationOnly)
            {
                // Matches only the source's own configuration; only its row count is used below,
                // never its rows.
                DataTable applicationTable = connection.ExecuteQuery(
                            "SELECT queryid, isprivate, configid FROM portal_query WHERE (verticalid = ? OR verticalid = 0) "
                                + "AND configid = ? AND name = ? "
                                + "ORDER BY configid DESC, verticalid DESC",
                            source.VerticalId, source.ConfigId, name);
                // Matches every configuration in the source's hierarchy, ordered by configid and
                // then verticalid descending, so a vertical-specific row precedes a vertical 0 row
                // in the same configuration.
                DataTable tableTable = connection.ExecuteQuery(
                            "SELECT queryid, isprivate, configid FROM portal_query WHERE (verticalid = ? OR verticalid = 0) "
                                + "AND configid IN " + Sql.InClause(source) + " AND name = ? "
                                + "ORDER BY configid DESC, verticalid DESC",
                            source.VerticalId, name);

                DataRow row;
                // With no own-config match but hierarchy matches, the first hierarchy row is
                // taken; with exactly one own-config match and more than one hierarchy match, the
                // second hierarchy row is taken. For example 0 and 2 rows gives row 0, 1 and 3
                // rows gives row 1, and 1 and 1 (or 2 own rows) gives null.
                if (applicationTable.Rows.Count <= 0 && tableTable.Rows.Count > 0) row = tableTable.Rows[0];
                else if (applicationTable.Rows.Count == 1 && tableTable.Rows.Count > 1) row = tableTable.Rows[1];
                else return null;

                return new QueryKey
                {
                    Options = row.GetInt32("isprivate"),
                    UnitId = row.GetInt32("queryid"),
                    ConfigId = row.GetInt32("configid")
                };
            }

            // ThisConfigurationOnly restricts the search to the source's configuration; any other
            // scope value falls through to the whole hierarchy.
            if (scope == EntityLookupScope.ThisConfigurationOnly)
            {
                queryTable = connection.ExecuteQuery(
                            "SELECT queryid, isprivate, configid FROM portal_query WHERE (verticalid = ? OR verticalid = 0) "
                                + "AND configid = ? AND name = ? "
                                + "ORDER BY configid DESC, verticalid DESC",
                            source.VerticalId, source.ConfigId, name);
            }
            else
            {
                queryTable = connection.ExecuteQuery(
                            "SELECT queryid, isprivate, configid FROM portal_query WHERE (verticalid = ? OR verticalid = 0) "
                                + "AND configid IN " + Sql.InClause(source) + " AND name = ? "
                                + "ORDER BY configid DESC, verticalid DESC",
                            source.VerticalId, name);
            }


            if (queryTable.Rows.Count <= 0)
                return null;

            // Because of the ORDER BY, the first row is the one with the highest configid, and
            // within it a vertical-specific row wins over vertical 0.
            queryRow = queryTable.Rows[0];
            return new QueryKey
            {
                Options = queryRow.GetInt32("isprivate"),
                UnitId = queryRow.GetInt32("queryid"),
                ConfigId = queryRow.GetInt32("configid")
            };
        }

        /// <summary>
        /// Looks the key up by id alone, with no vertical or configuration filter; returns null
        /// when the id does not exist.
        /// </summary>
        public QueryKey IdToKey(int unitId)
        {
            DataTable queryTable = Connection.ExecuteQuery("SELECT queryid, isprivate, configid FROM portal_query WHERE queryid = ?", unitId);
            if (queryTable.Rows.Count <= 0)
                return null;

            DataRow queryRow = queryTable.Rows[0];
            return new QueryKey
            {
                Options = queryRow.GetInt32("isprivate"),
                UnitId = unitId,
                ConfigId = queryRow.GetInt32("configid")
            };
        }

        /// <summary>
        /// Inserts a new query with all its child rows in one transaction and returns a freshly
        /// read instance, not the passed entity; throws ConfigurationException when the name is
        /// already used in the same vertical and configuration under DefaultCondition.
        /// </summary>
        [NotNull, SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public T Create<T>(T entity, UnitHistoryInfo history = null)
            where T : Query, new()
        {
            // The permission check runs before the transaction is opened, so a denied call touches
            // no data.
            Permission.DemandCreateAccess(entity);

            IDatabaseConnection connection = Connection;
            using (IDatabaseTransaction transaction = Connection.BeginTransaction())
            {
                // The duplicate check matches the exact verticalid, not vertical 0, so the same
                // name may exist once per vertical.
                if (connection.Exists("SELECT queryid FROM portal_query WHERE verticalid = ? AND configid = ? AND name = ? AND " + DefaultCondition,
                    entity.VerticalId, entity.ConfigId, entity.Name))
                    throw new ConfigurationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Failed to create a new query! The name '{0}' is already used", entity.Name));

                // ExecuteIdentityInsert returns the generated queryid, which becomes entity.Id; a
                // negative TableId is stored as NULL, mmformat is always NULL and migrationVersion
                // is 0 outside the enterprise version.
                entity.Id = connection.ExecuteIdentityInsert("portal_query", "queryid",
                    "name, verticalid, configid, tableid, mmformat, isprivate, new, username, textgroupid, textid, processid, description, migrationVersion",
                    "VALUES (", "?,?,?,?,?,?,?,?,?,?,?,?,?)",
                    entity.Name, entity.VerticalId, entity.ConfigId, entity.TableId.NullIfNegative(), null, entity.Options,
                    entity.CreationTime.Value(), entity.UserName.NullIfEmpty(),
                    entity.TextGroupId.TextGroupId(), entity.TextId.TextId(), entity.ProcessId.CrmProcessId(),entity.Description,
                    IsEnterpriseVersion ? entity.MigrationVersion : 0);

                // Runs after the new Id is assigned and before CreateBody, which writes each child
                // row with the QueryId held by the child entity itself.
                entity.InheritIds();

                // The read back follows CreateBody, so with LazyLoad off the returned entity
                // includes the bodies just written.
                CreateBody(entity);
                T createdEntity = ReadById<T>(entity.Id);
                // History is recorded before Commit, on the same connection as the inserts.
                UnitHistory.AddCreate(connection, createdEntity, history);

                transaction.Commit();

                return createdEntity;
            }
        }

        /// <summary>
        /// Rewrites the header of an existing query and optionally its texts and child rows, then
        /// returns a freshly read instance; throws when entity is null or its Id is negative.
        /// </summary>
        public T Update<T>([NotNull] T entity, bool updateChildren = true, bool autoUpdateTimestamps = false, bool updateTexts = false, UnitHistoryInfo history = null)
            where T : Query, new()
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            int id = entity.Id;

            if (id < 0)
                throw new ArgumentException("Failed to update query! Property 'Id' of the query was not set", "entity");

            Permission.DemandUpdateAccess(entity);

            // Neither UPDATE statement writes name or verticalid, so those columns keep their
            // stored values whatever the entity holds.
            int options = entity.Options;

            // Called before the transaction starts; the Id is already known here, unlike in
            // Create.
            entity.InheritIds();

            IDatabaseConnection connection = Connection;
            using (IDatabaseTransaction transaction = connection.BeginTransaction())
            {
                // In this branch LastWriteTime is set to the current UTC time without
                // milliseconds, and the new and username columns are left unchanged.
                if (autoUpdateTimestamps)
                {
                    entity.LastWriteTime = DatabaseTools.StripMillis(DateTime.UtcNow);

                    connection.ExecuteStatement(
                            "UPDATE portal_query SET configid = ?, tableid = ?, mmformat = ?, isprivate = ?, upd = ?, processid = ?, description = ?, migrationVersion = ? "
                                + "WHERE queryid = ?",
                            entity.ConfigId, entity.TableId.NullIfNegative(), null, options, entity.LastWriteTime.Value(), entity.ProcessId.CrmProcessId(), entity.Description, IsEnterpriseVersion ? entity.MigrationVersion : 0, entity.Id);
                }
                else
                {
                    // Without automatic timestamps the entity's own creation time, last write time
                    // and user name are written, with an empty user name stored as NULL.
                    connection.ExecuteStatement(
                            "UPDATE portal_query SET configid = ?, tableid = ?, mmformat = ?, isprivate = ?, new = ?, upd = ?, username = ?, processid = ?, description = ?, migrationVersion = ? "
                                + "WHERE queryid = ?",
                            entity.ConfigId, entity.TableId.NullIfNegative(), null, options,
                            entity.CreationTime.Value(), entity.LastWriteTime.Value(), (string.IsNullOrEmpty(entity.UserName) ? null : entity.UserName), entity.ProcessId.CrmProcessId(), entity.Description, IsEnterpriseVersion ? entity.MigrationVersion : 0, entity.Id);
                }

                // Text group and text ids are written only on request, so a default call keeps the
                // stored texts.
                if (updateTexts)
                {
                    connection.ExecuteStatement(
                            "UPDATE portal_query SET textgroupid = ?, textid = ? " +
                            "WHERE queryid = ?",
                            entity.TextGroupId.TextGroupId(), entity.TextId.TextId(), entity.Id);
                }

                // Child rows are replaced, not merged: all existing rows are deleted and the
                // entity's current InfoAreas are written, so a query with null InfoAreas ends up
                // with no children.
                if (updateChildren)
                {
                    DeleteBody(id);
                    CreateBody(entity);
                }

                // The returned instance comes from the database, so with LazyLoad on it carries no
                // child entities.
                entity = ReadById<T>(id);
                UnitHistory.AddUpdate(Connection, entity, history);

                transaction.Commit();

                return entity;
            }
        }

        /// <summary>
        /// Deletes a query and all its child rows; when the id no longer exists nothing is deleted
        /// and the transaction is never committed.
        /// </summary>
        public void Delete<T>(T entity, UnitHistoryInfo history = null)
            where T : Query, new()
        {
            using (IDatabaseTransaction connection = Connection.BeginTransaction())
            {
                // Re-reads the stored row so the permission check and the history entry use the
                // database state rather than the caller's copy.
                entity = ReadById<T>(entity.Id);
                if (entity != null)
                {
                    Permission.DemandDeleteAccess(entity);

                    // Child rows are removed before the header row.
                    DeleteBody(entity.Id);
                    Connection.ExecuteStatement("DELETE FROM portal_query WHERE queryid = ?", entity.Id);

                    UnitHistory.AddDelete(Connection, entity, history);

                    connection.Commit();
                }
            }
        }

        /// <summary>
        /// Reads one query into a fresh writer and assembles it; SingleOrDefault yields null when
        /// the id does not exist.
        /// </summary>
        public T ReadById<T>(int id) where T : Query, new()
        {
            IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
            ReadSingle<T>(writer, id, LazyLoad);

            return BuildQueries<T>(writer, true).SingleOrDefault();
        }

        /// <summary>
        /// Looks up the best-matching id across the hierarchy and then reads it through ReadById;
        /// rows with a NULL tableid are skipped and DefaultCondition is not applied.
        /// </summary>
        public T ReadByName<T>(IConfigAndVerticalIdHierarchy hierarchy, string name)
            where T : Query, new()
        {
            string querySql = "SELECT queryid FROM portal_query WHERE (verticalid = ? OR verticalid = 0) "
                    + "AND configid IN " + Sql.InClause(hierarchy) + " AND name = ? AND tableid IS NOT NULL "
                    + "ORDER BY configid DESC, verticalid DESC";

            // Only the first row's queryid is used, which by the ORDER BY is the highest configid
            // and then the vertical-specific row; no row gives null.
            var queryIdObject = (int?)Connection.ExecuteQueryScalar(querySql, hierarchy.VerticalId, name);
            if (!queryIdObject.HasValue)
                return null;

            return ReadById<T>(queryIdObject.Value);
        }

        /// <summary>
        /// Reads all queries of one configuration, for its vertical and vertical 0, into the
        /// writer; the caller then calls BuildQueries.
        /// </summary>
        protected void ReadAll<T>(IEntityWriter writer, IConfigAndVerticalId configAndVertical, bool lazyLoad, string condition = null)
            where T : Query, new()
        {
            // A null condition falls back to DefaultCondition; the text is pasted into the SQL,
            // not passed as a parameter.
            condition = condition ?? DefaultCondition;
            DataTable queryTable = Connection.ExecuteQuery(
                    "SELECT * FROM portal_query WHERE configid = ? AND (verticalid = ? OR verticalid = 0) AND " + condition +
                    " ORDER BY name, verticalid DESC",
                    configAndVertical.ConfigId, configAndVertical.VerticalId);

            // The predicate is true only on the first row of each name run; given the ordering by
            // name and verticalid descending, rows A/5, A/0, B/0 give true, false, true.
            int nameColumnIndex = queryTable.ToColumnIndex("name");
            EntityDataTools.Read<T>(queryTable, writer,
                    (row, previousRow) => previousRow == null || !Equals(previousRow[nameColumnIndex], row[nameColumnIndex]));

            if (lazyLoad)
                return;

            // This id subquery has no per-name selection, so child rows of every matching query
            // are read, including ids shadowed by another row with the same name.
            string querySql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SELECT queryid FROM portal_query WHERE configid = ? AND (verticalid = ? OR verticalid = 0) AND {0}", condition);
            object[] parameters = new object[] { configAndVertical.ConfigId, configAndVertical.VerticalId };

            // The same parameter array fits the subquery because its placeholders appear in the
            // same order: configid, then verticalid.
            ReadChildEntities(writer, querySql, parameters);
        }

        /// <summary>
        /// Same as the single-configuration overload but across the whole hierarchy, with configid
        /// descending as a second sort key so the first row of each name run is the highest
        /// configid and then the highest verticalid.
        /// </summary>
        protected void ReadAll<T>(IEntityWriter writer, IConfigAndVerticalIdHierarchy hierarchy, bool lazyLoad, string condition = null)
            where T : Query, new()
        {
            condition = condition ?? DefaultCondition;
            string queryTableSql;
            queryTableSql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SELECT * FROM portal_query WHERE configid IN {0} AND (verticalid = ? OR verticalid = 0) AND {1} ORDER BY name, configid DESC, verticalid DESC", Sql.InClause(hierarchy), condition);

            // Only the vertical is a parameter here, because the configuration ids are already in
            // the IN clause text.
            object[] parameters = new object[] { hierarchy.VerticalId };

            DataTable queryTable = Connection.ExecuteQuery(queryTableSql, parameters);

            int nameColumnIndex = queryTable.ToColumnIndex("name");
            EntityDataTools.Read<T>(queryTable, writer,
                    (row, previousRow) => previousRow == null || !Equals(previousRow[nameColumnIndex], row[nameColumnIndex]));

            if (lazyLoad)
                return;

            // Rebuilt without ORDER BY so it can serve as the IN subquery for ReadChildEntities
            // with the same single parameter.
            queryTableSql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SELECT queryid FROM portal_query WHERE configid IN {0} AND (verticalid = ? OR verticalid = 0) AND {1}", Sql.InClause(hierarchy), condition);
            ReadChildEntities(writer, queryTableSql, parameters);
        }

        /// <summary>
        /// Creates a new query from an existing one, copying the source's stored columns and child
        /// rows, and returns the new instance; the caller's entity supplies only name, vertical,
        /// configuration and creation time.
        /// </summary>
        [NotNull]
        public T Copy<T>(T entity, int fromId, UnitHistoryInfo history = null)
            where T : Query, new()
        {
            // Needs both copy access for the type and create access for the target entity.
            Permission.DemandCopyAccess(typeof(T));
            Permission.DemandCreateAccess(entity);

            IDatabaseConnection connection = Connection;
            using (IDatabaseTransaction transaction = connection.BeginTransaction())
            {
                T fromQuery = ReadById<T>(fromId);
                if (fromQuery == null)
                    throw new ConfigurationException("Failed to copy query! The source does not exist.");

                // An empty name means the copy keeps the source's name, which then fails the
                // duplicate check below unless vertical or configuration differ.
                if (string.IsNullOrEmpty(entity.Name))
                    entity.Name = fromQuery.Name;

                if (connection.Exists("SELECT queryid FROM portal_query WHERE verticalid = ? AND configid = ? AND name = ? AND " + DefaultCondition,
                    entity.VerticalId, entity.ConfigId, entity.Name))
                    throw new ConfigurationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Failed to copy query! The name '{0}' is already used", entity.Name));

                // INSERT … SELECT takes tableid, mmformat, isprivate, processid, text ids and
                // description from the source row; username, upd and migrationVersion are not in
                // the column list.
                entity.Id = connection.ExecuteIdentityInsert("portal_query", "queryid",
                    "name, verticalid, configid, tableid, mmformat, isprivate, processid, new, textgroupid, textid, description",
                    " SELECT",
                    " ?, ?, ?, tableid, mmformat, isprivate, processid, ?, textgroupid, textid, description FROM portal_query WHERE queryid = ?",
                    entity.Name, entity.VerticalId, entity.ConfigId, entity.CreationTime.Value(), fromId);

                // Child rows are copied in the database, not from fromQuery, so they match the
                // stored source even with LazyLoad on.
                CopyBody(entity, fromId);

                T createdEntity = ReadById<T>(entity.Id);
                UnitHistory.AddCopy(connection, createdEntity, fromQuery, history);

                transaction.Commit();

                return createdEntity;
            }
        }

        /// <summary>
        /// Removes every child row of a query, filter values first and info areas last, and leaves
        /// the header row in place.
        /// </summary>
        private void DeleteBody(int queryId)
        {
            Connection.ExecuteStatement("DELETE FROM portal_query_filtervalues WHERE queryid = ?", queryId);
            Connection.ExecuteStatement("DELETE FROM portal_query_filter WHERE queryid = ?", queryId);
            Connection.ExecuteStatement("DELETE FROM portal_query_fields WHERE queryid = ?", queryId);
            Connection.ExecuteStatement("DELETE FROM portal_query_sortfields WHERE queryid = ?", queryId);
            Connection.ExecuteStatement("DELETE FROM portal_query_infoarea WHERE queryid = ?", queryId);
        }

        /// <summary>
        /// Adds the header row and, unless lazyLoad is set, all child rows of one query to the
        /// writer.
        /// </summary>
        private void ReadSingle<T>(IEntityWriter writer, int queryId, bool lazyLoad)
            where T : Query, new()
        {
            DataTable queryTable = Connection.ExecuteQuery("SELECT * FROM portal_query WHERE queryid = ?", queryId);
            EntityDataTools.Read<T>(queryTable, writer);

            if (lazyLoad)
                return;

            queryTable = Connection.ExecuteQuery("SELECT * FROM portal_query_infoarea WHERE queryid = ?", queryId);
            EntityDataTools.Read<QueryInfoArea>(queryTable, writer);

            queryTable = Connection.ExecuteQuery("SELECT * FROM portal_query_fields WHERE queryid = ?", queryId);
            EntityDataTools.Read<QueryField>(queryTable, writer);

            queryTable = Connection.ExecuteQuery("SELECT * FROM portal_query_sortfields WHERE queryid = ?", queryId);
            EntityDataTools.Read<QuerySortField>(queryTable, writer);

            // Both branches run the same left outer join, once in Oracle's (+) syntax and once in
            // ANSI syntax; a filter with two values yields two rows, and a filter without values
            // yields one row whose value columns are NULL.
            if (Database.IsOracle)
            {
                queryTable = Connection.ExecuteQuery(@"SELECT f.queryid, f.infonr, f.filternr, parent_filternr, condition, f.fieldid, relation, valuenr, fieldval, isparam, fieldvalnr, f.Aggregation, v.catvalid, v.fieldid as valuefieldid, f.FunctionName " +
                                                      "FROM portal_query_filter f, " +
                                                      "     portal_query_filtervalues v " +
                                                      "WHERE f.queryid = v.queryid(+) " +
                                                      "  AND f.infonr = v.infoid(+) " +
                                                      "  AND f.filternr = v.filternr(+) " +
                                                      "  AND f.queryId = ?", queryId);
            }
            else
            {
                queryTable = Connection.ExecuteQuery(@"SELECT f.queryid, f.infonr, f.filternr, parent_filternr, condition, f.fieldid, relation, valuenr, fieldval, isparam, fieldvalnr, f.Aggregation, v.catvalid, v.fieldid as valuefieldid, f.FunctionName " +
                                                      "FROM portal_query_filter f " +
                                                      "LEFT OUTER JOIN portal_query_filtervalues v ON f.queryid = v.queryid AND f.infonr = v.infoid AND f.filternr = v.filternr " +
                                                      "WHERE f.queryid = ?", queryId);
            }

            // Builds the key from queryid, infonr and filternr (the first three selected columns),
            // so every joined row of one filter gets the same key; query 7, area 2, filter 3 gives
            // "7,2,3" for each of its value rows.
            Func<DataRow, object> keySelector = row => Convert.ToString(row[0], System.Globalization.CultureInfo.CurrentCulture) + "," + Convert.ToString(row[1], System.Globalization.CultureInfo.CurrentCulture) + "," + Convert.ToString(row[2], System.Globalization.CultureInfo.CurrentCulture);
            EntityDataTools.Read(queryTable, writer,
                                  new EntityReaderInfo<QueryFilter> { KeyBuilder = keySelector },
                                  new EntityReaderInfo<QueryFilterValue>());
        }

        /// <summary>
        /// Links the flat collections in the writer into query trees and returns the queries, or an
        /// empty sequence when the writer holds none.
        /// </summary>
        protected static IEnumerable<T> BuildQueries<T>(IEntityWriter writer, bool buildChildEntities = true)
            where T : Query, new()
        {
            IEntityCollection<T> queries = writer.GetRootCollectionOrNull<T>();
            IEntityCollection<QueryInfoArea> areas = writer.GetRootCollectionOrNull<QueryInfoArea>();

            if (queries == null || queries.Count < 1)
                return Enumerable.Empty<T>();

            // Without child building, or with no info areas in the writer, the queries are
            // returned as they are; in the second case each query's InfoAreas is replaced by an
            // empty collection.
            if (!buildChildEntities || areas == null)
            {
                if (buildChildEntities)
                    foreach (T query in queries)
                        query.InfoAreas = EntityCollection.Create<QueryInfoArea>();

                return queries;
            }

            IEntityCollection<QueryField> fields = writer.GetRootCollectionOrNull<QueryField>();
            IEntityCollection<QuerySortField> sortFields = writer.GetRootCollectionOrNull<QuerySortField>();
            IEntityCollection<QueryFilter> filters = writer.GetRootCollectionOrNull<QueryFilter>();

            // ToDictionary throws if two queries in the writer share an Id; areas whose QueryId
            // has no query are skipped.
            Dictionary<int, T> queriesById = queries.ToDictionary(q => q.Id);

            foreach (QueryInfoArea a in areas)
            {
                T query;
                if (queriesById.TryGetValue(a.QueryId, out query))
                {
                    if (query.InfoAreas == null)
                        query.InfoAreas = EntityCollection.Create<QueryInfoArea>();

                    query.InfoAreas.Add(a);
                }
            }

            // Keys info areas by (QueryId, QueryInfoAreaId); a duplicate pair makes ToDictionary
            // throw.
            Dictionary<Pair<int, int>, QueryInfoArea> areasByParentId = areas.ToDictionary(i => new Pair<int, int>(i.QueryId, i.QueryInfoAreaId));

            if (fields != null)
            {
                // One Pair instance is reused as the lookup key and only read by TryGetValue,
                // never stored; children whose area is not found are dropped.
                Pair<int, int> parentId = new Pair<int, int>();
                foreach (QueryField f in fields)
                {
                    parentId.First = f.QueryId;
                    parentId.Second = f.QueryInfoAreaId;
                    QueryInfoArea a;
                    if (areasByParentId.TryGetValue(parentId, out a))
                    {
                        if (a.Fields == null)
                            a.Fields = EntityCollection.Create<QueryField>();
                        a.Fields.Add(f);
                    }
                }
            }

            if (sortFields != null)
            {
                Pair<int, int> parentId = new Pair<int, int>();
                foreach (QuerySortField sf in sortFields)
                {
                    parentId.First = sf.QueryId;
                    parentId.Second = sf.QueryInfoAreaId;
                    QueryInfoArea a;
                    if (areasByParentId.TryGetValue(parentId, out a))
                    {
                        if (a.SortFields == null)
                            a.SortFields = EntityCollection.Create<QuerySortField>();
                        a.SortFields.Add(sf);
                    }
                }
            }

            if (filters != null)
            {
                Pair<int, int> parentId = new Pair<int, int>();
                // Every filter is added directly to its area, including filters that have a
                // ParentQueryFilterId.
                foreach (QueryFilter f in filters)
                {
                    parentId.First = f.QueryId;
                    parentId.Second = f.QueryInfoAreaId;
                    QueryInfoArea a;
                    if (areasByParentId.TryGetValue(parentId, out a))
                    {
                        if (a.Filters == null)
                            a.Filters = EntityCollection.Create<QueryFilter>();
                        a.Filters.Add(f);
                    }
                }
            }

            return queries;
        }

        /// <summary>
        /// Writes one info area row and then its fields, sort fields and filters; a negative parent
        /// area id is stored as NULL and LinkId goes through NullIfMin.
        /// </summary>
        private void CreateQueryInfoArea(QueryInfoArea entity)
        {
            int infoAreaId = entity.QueryInfoAreaId;
            bool isOptional = entity.IsOptional;
            int tableId = entity.TableId;

            IDatabaseConnection connection = Connection;
            connection.ExecuteStatement("INSERT INTO portal_query_infoarea (queryid, infonr, parent_infonr, tableid, relation, optional, maxnr, linkid) VALUES (?,?,?,?,?,?,?,?)",
                entity.QueryId, infoAreaId, entity.ParentQueryInfoAreaId.NullIfNegative(), tableId, entity.LinkType, isOptional, entity.MaxRows, entity.LinkId.NullIfMin());
            if (entity.Fields != null)
            {
                foreach (QueryField f in entity.Fields)
                {
                    // Field and sort field rows take infonr from this area, not from the child's
                    // own QueryInfoAreaId, while queryid still comes from the child.
                    connection.ExecuteStatement("INSERT INTO portal_query_fields (queryid, infonr, fieldnr, fieldid,flags) VALUES (?,?,?,?,?)",
                        f.QueryId, infoAreaId, f.QueryFieldId, f.FieldId, f.Flags);
                }
            }
            if (entity.SortFields != null)
            {
                foreach (QuerySortField sf in entity.SortFields)
                {
                    connection.ExecuteStatement("INSERT INTO portal_query_sortfields (queryid, infonr, fieldnr, fieldid, sortorder) VALUES (?,?,?,?,?)",
                        sf.QueryId, infoAreaId, sf.QuerySortFieldId, sf.FieldId, sf.SortOrder);
                }
            }
            if (entity.Filters != null)
            {
                foreach (QueryFilter f in entity.Filters)
                {
                    CreateQueryFilter(f);
                }
            }
        }

        /// <summary>
        /// Writes every info area of the query with its children; a null InfoAreas writes nothing.
        /// </summary>
        private void CreateBody(Query query)
        {
            IEntityCollection<QueryInfoArea> areas = query.InfoAreas;
            if (areas == null)
                return;

            foreach (QueryInfoArea a in areas)
            {
                CreateQueryInfoArea(a);
            }
        }

        /// <summary>
        /// Inserts one filter row and then one row per value; the value rows take queryid, infoid
        /// and filternr from the filter.
        /// </summary>
        private void CreateQueryFilter(QueryFilter entity)
        {
            IDatabaseConnection connection = Connection;
            object functionName = entity.Function;

            connection.ExecuteStatement("INSERT INTO portal_query_filter (queryid, infonr, filternr, parent_filternr, condition, fieldid, relation, aggregation, functionname) " +
                        "VALUES (?,?,?,?,?,?,?,?,?)",
                        entity.QueryId, entity.QueryInfoAreaId, entity.QueryFilterId, entity.ParentQueryFilterId.NullIfNegative(),
                        entity.ComparisonOperator, entity.FieldId, entity.BooleanOperator, entity.Aggregation, functionName);
            if (entity.Values != null)
            {
                foreach (QueryFilterValue fv in entity.Values)
                {
                    // valuenr comes from QueryFilterValueId; NumericValue goes through NullIfMin
                    // and a negative CatalogValueId is stored as NULL.
                    connection.ExecuteStatement("INSERT INTO portal_query_filtervalues (queryid, infoid, filternr, valuenr, fieldval, isparam, fieldvalnr, catvalid, fieldid) " +
                                "VALUES (?,?,?,?,?,?,?,?,?)",
                                entity.QueryId, entity.QueryInfoAreaId, entity.QueryFilterId, fv.QueryFilterValueId,
                                fv.Value, fv.IsParameter, fv.NumericValue.NullIfMin(), fv.CatalogValueId.NullIfNegative(), fv.FieldId.FieldId());
                }
            }
        }

        /// <summary>
        /// Loads the child rows of every query id returned by querySql, which is embedded as an IN
        /// subquery and shares queryParameters with it.
        /// </summary>
        private void ReadChildEntities(IEntityWriter writer, string querySql, object[] queryParameters)
        {
            // Each table is read ordered by queryid and then by the area, field or filter number,
            // grouping rows of one query together.
            DataTable queryTable = Connection.ExecuteQuery(string.Format(System.Globalization.CultureInfo.InvariantCulture, "SELECT * FROM portal_query_infoarea WHERE queryid IN ({0}) ORDER BY queryid, infonr", querySql), queryParameters);
            EntityDataTools.Read<QueryInfoArea>(queryTable, writer);

            queryTable = Connection.ExecuteQuery(string.Format(System.Globalization.CultureInfo.InvariantCulture, "SELECT * FROM portal_query_fields WHERE queryid IN ({0}) ORDER BY queryid, infonr, fieldnr", querySql), queryParameters);
            EntityDataTools.Read<QueryField>(queryTable, writer);

            queryTable = Connection.ExecuteQuery(string.Format(System.Globalization.CultureInfo.InvariantCulture, "SELECT * FROM portal_query_sortfields WHERE queryid IN ({0}) ORDER BY queryid, infonr, fieldnr", querySql), queryParameters);
            EntityDataTools.Read<QuerySortField>(queryTable, writer);

            if (Database.IsOracle)
            {
                // Same Oracle and ANSI join pair as in ReadSingle, ordered so the rows of one
                // filter, and their values by valuenr, are adjacent.
                queryTable = Connection.ExecuteQuery(string.Format(System.Globalization.CultureInfo.InvariantCulture, @"SELECT f.queryid, f.infonr, f.filternr, parent_filternr, condition, f.fieldid, relation, valuenr, fieldval, isparam, fieldvalnr, f.Aggregation, v.catvalid, v.fieldid as valuefieldid, f.FunctionName " +
                                                      "FROM portal_query_filter f, " +
                                                      "     portal_query_filtervalues v " +
                                                      "WHERE f.queryid = v.queryid(+) " +
                                                      "  AND f.infonr = v.infoid(+) " +
                                                      "  AND f.filternr = v.filternr(+) " +
                                                      "  AND f.queryid IN ({0}) ORDER BY f.queryid, f.infonr, f.filternr, valuenr", querySql), queryParameters);
            }
            else
            {
                queryTable = Connection.ExecuteQuery(string.Format(System.Globalization.CultureInfo.InvariantCulture, @"SELECT f.queryid, f.infonr, f.filternr, parent_filternr, condition, f.fieldid, relation, valuenr, fieldval, isparam, fieldvalnr, f.Aggregation, v.catvalid, v.fieldid as valuefieldid, f.FunctionName " +
                                                      "FROM portal_query_filter f " +
                                                      "LEFT OUTER JOIN portal_query_filtervalues v ON f.queryid = v.queryid AND f.infonr = v.infoid AND f.filternr = v.filternr " +
                                                      "WHERE f.queryid IN ({0}) ORDER BY f.queryid, f.infonr, f.filternr, valuenr", querySql), queryParameters);
            }

            Func<DataRow, object> keySelector = row => Convert.ToString(row[0], System.Globalization.CultureInfo.CurrentCulture) + "," + Convert.ToString(row[1], System.Globalization.CultureInfo.CurrentCulture) + "," + Convert.ToString(row[2], System.Globalization.CultureInfo.CurrentCulture);
            EntityDataTools.Read(queryTable, writer,
                                  new EntityReaderInfo<QueryFilter> { KeyBuilder = keySelector },
                                  new EntityReaderInfo<QueryFilterValue>());
        }

        /// <summary>
        /// Duplicates all child rows of fromId under the new id with INSERT … SELECT; area, field
        /// and filter numbers are kept, so parent links inside the copy still match.
        /// </summary>
        private void CopyBody(IEntity entity, int fromId)
        {
            IDatabaseConnection connection = Connection;

            connection.ExecuteStatement("INSERT INTO portal_query_infoarea (queryid, infonr, parent_infonr, tableid, relation, optional, maxnr, linkid) SELECT ?, infonr, parent_infonr, tableid, relation, optional, maxnr, linkid FROM portal_query_infoarea WHERE queryid = ?", entity.Id, fromId);
            connection.ExecuteStatement("INSERT INTO portal_query_fields (queryid, infonr, fieldnr, fieldid, flags) SELECT ?, infonr, fieldnr, fieldid, flags FROM portal_query_fields WHERE queryid = ?", entity.Id, fromId);
            connection.ExecuteStatement("INSERT INTO portal_query_sortfields (queryid, infonr, fieldnr, fieldid, sortorder) SELECT ?, infonr, fieldnr, fieldid, sortorder FROM portal_query_sortfields WHERE queryid = ?", entity.Id, fromId);
            connection.ExecuteStatement("INSERT INTO portal_query_filter (queryid, infonr, filternr, parent_filternr, condition, fieldid, relation, functionname, aggregation) SELECT ?, infonr, filternr, parent_filternr, condition, fieldid, relation, functionname, aggregation FROM portal_query_filter WHERE queryid = ?", entity.Id, fromId);
            connection.ExecuteStatement("INSERT INTO portal_query_filtervalues (queryid, infoid, filternr, valuenr, fieldval, isparam, fieldvalnr, catvalid, fieldid) SELECT ?, infoid, filternr, valuenr, fieldval, isparam, fieldvalnr, catvalid, fieldid FROM portal_query_filtervalues WHERE queryid = ?", entity.Id, fromId);
        }

        #region MigrationWizard

        /// <summary>
        /// Sets only the migration version of one query, on its own connection and transaction
        /// rather than Connection; outside the enterprise version it always writes 0.
        /// </summary>
        public void UpdateMigrationVersion(int entityId, int migrationVersion)
        {
            using (var connection = Database.OpenConnection())
            {
                using (var transaction = connection.BeginTransaction())
                {
                    connection.ExecuteStatement("UPDATE PORTAL_QUERY SET migrationVersion = ? WHERE queryid = ?", IsEnterpriseVersion ? migrationVersion : 0, entityId);
                    transaction.Commit();
                }
            }
        }
        /// <summary>
        /// Returns list items with header columns for the given query ids; null or empty input
        /// gives null, while ids that match no row just produce a shorter list, possibly empty.
        /// </summary>
        public IReadOnlyList<UnitListItem> ReadQueriesByEntityIds(IReadOnlyList<long> entityIds)
        {
            if (entityIds == null || !entityIds.Any())
            {
                return null;
            }
            List<UnitListItem> units = new List<UnitListItem>();
            using (var connection = Database.OpenConnection())
            {
                // The ids are joined as text into the IN list; a list with 1 and 42 yields "1,42".
                var inClause = string.Join(",", entityIds);
                var infoAreaTable = connection.ExecuteQuery($"SELECT queryid,name,isprivate,New,Upd,UserName,migrationVersion FROM portal_query WHERE queryid in ({inClause})");

                foreach (DataRow infoAreaRow in infoAreaTable.Rows)
                {
                    var item = new UnitListItem()
                    {
                        CreationTime = infoAreaRow.GetDateTime("New"),
                        EntityId = infoAreaRow.GetInt32("queryid"),
                        Name = infoAreaRow.GetString("name"),
                        LastWriteTime = infoAreaRow.GetDateTime("Upd"),
                        MigrationVersion = infoAreaRow.GetInt32("migrationVersion"),
                        Options = infoAreaRow.GetInt32("isprivate"),
                        UserName = infoAreaRow.GetString("UserName")
                    };
                    units.Add(item);
                }

            }
            return units;
        }
        #endregion MigrationWizard
    }
}
