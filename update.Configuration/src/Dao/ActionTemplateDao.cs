/*
 * Loads action templates from portal_page rows, with their arguments from portal_page_arguments,
 * and writes them back. Each read runs a parameterised query, maps the rows through
 * EntityDataTools.Read into an entity writer, and passes the result through GetEntities or
 * GetFirstEntityOrDefault. Those two helpers filter with EnterpriseDifferentiator and call
 * ProcessEntity, which sets the legacy-URL flag and reorders arguments with ArgumentComparer.
 * Create, Copy, Update, UpdateWithArguments and Delete demand a Permission before writing, apart
 * from a name check Copy runs first, and each records a UnitHistory entry on the same Connection.
 * Database and Connection come from the base class and are used by every method.
 */
namespace update.Configuration.Dao
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using update.Configuration.Contracts;
    using update.Configuration.Contracts.Services;
    using update.Configuration.Dao.Contracts;
    using update.Configuration.Data;
    using update.Configuration.Entities;
    using update.Configuration.Lib;
    using update.Configuration.Security;
    using update.Lib.Contracts;
    using ActionTemplate = update.Configuration.Entities.ActionTemplate;

    /// <summary>
    /// Exported under three DAO contracts with the "$transient" scope. Only IReadByNameDao is also
    /// listed as an implemented interface here; the rest come through SimpleDaoBase.
    /// </summary>
    [Export(typeof(IReadByIdDao<ActionTemplate>   ), Scope = "$transient")]
    [Export(typeof(IReadByNameDao<ActionTemplate> ), Scope = "$transient")]
    [Export(typeof(IFindDao<ActionTemplate>       ), Scope = "$transient")]
    internal class ActionTemplateDao : SimpleDaoBase<ActionTemplate>, IReadByNameDao<ActionTemplate>
    {
        /// <summary>
        /// Shared ORDER BY for the queries that alias portal_page as t and portal_page_arguments as
        /// ta, so those queries must keep these aliases. Within a page name, rows from the highest
        /// configid come first, then the specific vertical before vertical 0, then arguments by nr.
        /// </summary>
        private const string OrderBy = "t.pagename, t.configid DESC, t.verticalid DESC, ta.nr";

        /// <summary>
        /// Matches "mm/" or "framework/" anywhere in a target, in any case, so "Framework/Edit" and
        /// "x/MM/y" both match; ProcessEntity uses it to add the LegacyUrl flag.
        /// </summary>
        private static readonly Regex _legacyUrlRegex = new Regex("(mm/|framework/)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Reads the templates of one config, for vertical 0 and the given vertical. Oracle gets
        /// the (+) outer-join syntax and orders arguments only by parametername; other databases
        /// get an ANSI LEFT OUTER JOIN ordered by nr as well. ProcessEntity re-sorts the arguments
        /// afterwards either way.
        /// </summary>
        public override IEnumerable<ActionTemplate> Find(IConfigAndVerticalId configAndVertical)
        {
            var writer = EntityWriterProvider.Default.CreateEntityWriter();
            DataTable data;

            if (Database.IsOracle)
            {
                data = Connection.ExecuteQuery(
@"SELECT portal_page.pagename, portal_page.pageid, portal_page.configid, portal_page.verticalid, portal_page.call, portal_page_arguments.parametername, argtype, argvalue, name2, portal_page.HelpId, portal_page.flags, portal_page_arguments.nr, portal_page_arguments.argdirection
FROM portal_page, portal_page_arguments 
WHERE portal_page.pageid = portal_page_arguments.pageid(+) AND portal_page.configid = ? AND (portal_page.verticalid = 0 OR portal_page.verticalid = ?) 
ORDER BY portal_page.pagename, portal_page.verticalid DESC, portal_page_arguments.parametername",
                    configAndVertical.ConfigId,
                    configAndVertical.VerticalId);
            }
            else
            {
                data = Connection.ExecuteQuery(
@"SELECT portal_page.pagename, portal_page.pageid, portal_page.configid, portal_page.verticalid, portal_page.call, portal_page_arguments.parametername, argtype, argvalue, name2, portal_page.HelpId, portal_page.flags, portal_page_arguments.nr, portal_page_arguments.argdirection
FROM portal_page
LEFT OUTER JOIN portal_page_arguments ON portal_page.pageid = portal_page_arguments.pageid
WHERE portal_page.configid = ? AND (portal_page.verticalid = 0 OR portal_page.verticalid = ?)
ORDER BY portal_page.pagename, portal_page.verticalid DESC, portal_page_arguments.nr, portal_page_arguments.parametername",
                    configAndVertical.ConfigId,
                    configAndVertical.VerticalId);
            }

            // Column 0 is pagename and column 1 is pageid. A row passes when it is first, when it
            // repeats the previous row's pageid (another argument of the same page), or when a new
            // pagename starts. Example: rows (A,10,v5),(A,10,v5),(A,3,v0) keep the first two, and
            // the third fails because the name repeats with a different pageid.
            Func<DataRow, DataRow, bool> showOnlyFirstParentRow = (row, previousRow) => previousRow == null || Equals(previousRow[1], row[1]) || !Equals(previousRow[0], row[0]);

            // Keying the template reader on pagename groups all argument rows of a name into one
            // template.
            const int nameIndex = 0;

            // Pages without arguments still produce one outer-join row with a null parametername;
            // the argument filter drops that row, so no empty argument is created.
            EntityDataTools.Read(data, writer,
                new EntityReaderInfo<ActionTemplate> { KeyColumn = nameIndex, Filter = showOnlyFirstParentRow },
                new EntityReaderInfo<ActionTemplateArgument> { Filter = EntityDataTools.DBNullFilter(data.ToColumnIndex("parametername")) }
            );

            return GetEntities(writer);
        }

        /// <summary>
        /// Returns an empty list, not null, when the page has no arguments; otherwise the arguments
        /// are sorted by ArgumentComparer.
        /// </summary>
        public IEnumerable<ActionTemplateArgument> FindArgumentsById(int pageId)
        {
            var data = Connection.ExecuteQuery("SELECT * FROM portal_page_arguments WHERE pageid = ?", pageId);

            if (data.IsEmpty())
            {
                return new List<ActionTemplateArgument>();
            }

            var writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(data, writer, new EntityReaderInfo<ActionTemplateArgument>());

            return ComplementArguments(writer.GetRootCollectionOrEmpty<ActionTemplateArgument>());
        }

        /// <summary>
        /// Reads templates from every config in the hierarchy whose flags share at least one bit
        /// with the flags built from type. For example, "Process+Context" matches a page that has
        /// only the Context bit.
        /// </summary>
        public IEntityCollection<ActionTemplate> FindByType(IConfigAndVerticalIdHierarchy hierarchy, string type)
        {
            var writer = EntityWriterProvider.Default.CreateEntityWriter();
            var readerTree = EntityDataTools.PrepareRead(
                new EntityReaderInfo<ActionTemplate> { Alias = "t" },
                new EntityReaderInfo<ActionTemplateArgument> { Alias = "ta", AutoAddChildren = false }).TryBuildVerticalFilter("pagename");
            var flags = TypeToFlags(type);

            // Oracle SQL has no & operator on integers, so BITAND is used there instead.
            var oracleDeciderFunction = Database.IsOracle ? "BITAND(t.flags,?) <> 0" : "(t.flags & ?) <> 0";
            var sqlCommand = string.Format(CultureInfo.InvariantCulture,
                @"SELECT {0}
                        FROM portal_page t
                        LEFT OUTER JOIN portal_page_arguments ta ON ta.pageid = t.pageid
                        WHERE " + oracleDeciderFunction + @" AND (verticalid = ? OR verticalid = 0)
                          AND configid IN " + Sql.InClause(hierarchy) +
                                              @"ORDER BY {1}",
                readerTree.SqlOutputColumns(), OrderBy
            );

            // The arguments bind in placeholder order: the flag mask first, then the vertical id.
            var data = Connection.ExecuteQuery(sqlCommand, flags, hierarchy.VerticalId);

            // Index 1 is the argument reader passed second to PrepareRead. Its null-parametername
            // filter can only be set now, because the column index is known only from the returned
            // table.
            readerTree[1].Filter = EntityDataTools.DBNullFilter(data.ToColumnIndex("parametername"));

            EntityDataTools.Read(data, writer, readerTree);

            return GetEntities(writer);
        }

        /// <summary>
        /// Returns null when the type id is unknown; otherwise the first mapped row.
        /// </summary>
        public ActionTemplateArgumentType ReadArgumentTypeById(int typeId)
        {
            var data = Connection.ExecuteQuery("SELECT * FROM portal_page_argumenttypes WHERE argtype = ?", typeId);

            if (data.IsEmpty())
            {
                return null;
            }

            var writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(data, writer, new EntityReaderInfo<ActionTemplateArgumentType>());

            return writer.GetRootCollectionOrEmpty<ActionTemplateArgumentType>().First();
        }

        /// <summary>
        /// Returns null, not an empty collection, when the table has no rows, so callers must check
        /// for null.
        /// </summary>
        public IEntityCollection<ActionTemplateArgumentType> FindArgumentTypes()
        {
            var data = Connection.ExecuteQuery("SELECT * FROM portal_page_argumenttypes ORDER BY argtype");

            if (data.IsEmpty())
            {
                return null;
            }

            var writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(data, writer, new EntityReaderInfo<ActionTemplateArgumentType>());

            return writer.GetRootCollectionOrEmpty<ActionTemplateArgumentType>();
        }

        public IEntityCollection<ActionTemplate> Find(IConfigAndVerticalIdHierarchy hierarchy)
        {
            // Only portal_page is read, without arguments. The ordering puts, for each name, the
            // highest configid and then the specific vertical first, which the filter below relies
            // on.
            var statement = "SELECT * FROM portal_page WHERE (verticalid = ? OR verticalid = 0) AND configid IN " + Sql.InClause(hierarchy) + " ORDER BY pagename, configid DESC, verticalid DESC";

            var data = Connection.ExecuteQuery(statement, hierarchy.VerticalId);

            // No rows yields null rather than an empty collection.
            if (data.IsEmpty())
            {
                return null;
            }

            var columnName = data.ToColumnIndex("pagename");

            // Unlike the filter in the other Find, this keeps a row only when it starts the data or
            // when its pagename differs from the previous row's, so the most specific row per
            // name survives.
            Func<DataRow, DataRow, bool> showOnlyFirstParentRow = (row, previousRow) => previousRow == null || !row[columnName].Equals(previousRow[columnName]);

            var writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(data, writer, new EntityReaderInfo<ActionTemplate> { Filter = showOnlyFirstParentRow });

            return GetEntities(writer);
        }

        /// <summary>
        /// Single-config lookup. Keying on pageid keeps a vertical-specific page and a vertical-0
        /// page of the same name apart, and ORDER BY verticalid DESC puts the vertical-specific
        /// page's rows first. GetFirstEntityOrDefault then takes the first template left after
        /// filtering.
        /// </summary>
        public ActionTemplate ReadByName(IConfigAndVerticalId configAndVertical, string name)
        {
            var data = Connection.ExecuteQuery(
@"SELECT * FROM portal_page p LEFT OUTER JOIN portal_page_arguments args ON args.pageid = p.pageid WHERE pagename = ? AND (verticalid = ? OR verticalid = 0) AND configid = ? ORDER BY verticalid DESC",
                name, configAndVertical.VerticalId, configAndVertical.ConfigId);

            if (data.IsEmpty())
            {
                return null;
            }

            var columnId = data.ToColumnIndex("pageid");

            var writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(data, writer,
                new EntityReaderInfo<ActionTemplate> { KeyColumn = columnId },
                new EntityReaderInfo<ActionTemplateArgument> { Filter = EntityDataTools.DBNullFilter(data.ToColumnIndex("parametername")) }
            );

            return GetFirstEntityOrDefault(writer);
        }

        /// <summary>
        /// Same lookup as above, but across every config in the hierarchy. OrderBy puts the row
        /// from the highest configid first, so that page is returned when several configs define
        /// the name.
        /// </summary>
        public ActionTemplate ReadByName(IConfigAndVerticalIdHierarchy hierarchy, string name)
        {
            var writer = EntityWriterProvider.Default.CreateEntityWriter();
            var readerTree = EntityDataTools.PrepareRead(
                new EntityReaderInfo<ActionTemplate> { Alias = "t" },
                new EntityReaderInfo<ActionTemplateArgument> { Alias = "ta", AutoAddChildren = false }).TryBuildVerticalFilter("pagename");

            var sqlCommand = string.Format(CultureInfo.InvariantCulture,
                @"SELECT {0}
                        FROM portal_page t
                        LEFT OUTER JOIN portal_page_arguments ta ON ta.pageid = t.pageid
                        WHERE t.pagename = ?
                          AND (verticalid = ? OR verticalid = 0)
                          AND configid IN " + Sql.InClause(hierarchy) +
                                              @"ORDER BY {1}",
                readerTree.SqlOutputColumns(), OrderBy
            );

            var data = Connection.ExecuteQuery(sqlCommand, name, hierarchy.VerticalId);

            readerTree[1].Filter = EntityDataTools.DBNullFilter(data.ToColumnIndex("parametername"));

            EntityDataTools.Read(data, writer, readerTree);

            return GetFirstEntityOrDefault(writer);
        }

        /// <summary>
        /// Reads by id alone, with no config or vertical restriction. It returns null when no row
        /// maps to a template.
        /// </summary>
        public ActionTemplate ReadById(int id)
        {
            var writer = EntityWriterProvider.Default.CreateEntityWriter();
            var readerTree = EntityDataTools.PrepareRead(
                new EntityReaderInfo<ActionTemplate> { Alias = "t" },
                new EntityReaderInfo<ActionTemplateArgument> { Alias = "ta", AutoAddChildren = false });
            
            var sqlCommand = string.Format(CultureInfo.InvariantCulture,
                @"SELECT {0}
                        FROM portal_page t
                        LEFT OUTER JOIN portal_page_arguments ta ON ta.pageid = t.pageid
                        WHERE t.pageid = ?
                        ORDER BY {1}",
                readerTree.SqlOutputColumns(), OrderBy
            );

            var data = Connection.ExecuteQuery(sqlCommand, id);

            readerTree[1].Filter = EntityDataTools.DBNullFilter(data.ToColumnIndex("parametername"));

            EntityDataTools.Read(data, writer, readerTree);

            return GetFirstEntityOrDefault(writer);
        }

        /// <summary>
        /// The config and vertical are ignored; the page id alone identifies the row.
        /// </summary>
        public ActionTemplate ReadById(IConfigAndVerticalId configAndVertical, int id)
        {
            return ReadById(id);
        }

        /// <summary>
        /// ReadNextParent finds all pages and returns parent with the highest configid, when child also exist.
        /// </summary>
        public ActionTemplate ReadNextParent(IConfigAndVerticalIdHierarchy hierarchy, string name)
        {
            // Excludes the hierarchy's own configid, so only same-named pages from other configs
            // in the hierarchy qualify. Arguments are not queried, so the result carries no
            // argument rows.
            var statement = "select * from portal_page where pagename = ? and configid <> ? and configid in " + Sql.InClause(hierarchy) + " and (verticalid = 0 or verticalid = ?) order by configid desc, verticalid desc";
            var data = Connection.ExecuteQuery(statement, name, hierarchy.ConfigId, hierarchy.VerticalId);

            if (data.IsEmpty())
            {
                return null;
            }

            var writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(data, writer, new EntityReaderInfo<ActionTemplate>());

            return GetFirstEntityOrDefault(writer);
        }

        public IEntityCollection<ActionTemplateFlag> FindFlags()
        {
            var data = Connection.ExecuteQuery("SELECT * FROM portal_page_flags ORDER BY pageflag");

            if (data.IsEmpty())
            {
                return null;
            }

            var writer = EntityWriterProvider.Default.CreateEntityWriter();
            EntityDataTools.Read(data, writer, new EntityReaderInfo<ActionTemplateFlag>());

            return writer.GetRootCollectionOrEmpty<ActionTemplateFlag>();
        }

        /// <summary>
        /// Inserts the template row only; its Arguments are not written here. The new identity is
        /// assigned to the entity before the history entry, so that entry sees the real id.
        /// </summary>
        public int Create(ActionTemplate actionTemplate)
        {
            Permission.DemandCreateAccess(actionTemplate);

            var id = Connection.ExecuteIdentityInsert("portal_page", "pageid",
                "verticalid, configid, pagename, description, flags, call", "VALUES (",
                "?,?,?,?,?,?)",
                actionTemplate.VerticalId, actionTemplate.ConfigId, actionTemplate.Name, actionTemplate.Description, actionTemplate.Flags, actionTemplate.Target
            );

            actionTemplate.Id = id;
            UnitHistory.AddCreate(Connection, actionTemplate);

            return id;
        }
        
        /// <summary>
        /// Copies a page, and its arguments, into the hierarchy's config and vertical. The
        /// duplicate-name check runs only when targetName is given, and only against the target
        /// config. When targetName is null, the source name is reused without a check. The source
        /// id is checked before any permission is demanded.
        /// </summary>
        public ActionTemplate Copy(IConfigAndVerticalIdHierarchy hierarchy, int sourceId, string targetName = null)
        {
            if (targetName != null && Connection.Exists("SELECT pageid FROM portal_page WHERE pagename = ? AND configid = ?", targetName, hierarchy.ConfigId))
            {
                throw new InvalidOperationException("Failed to copy action template! The target name is already in use.");
            }

            var source = ReadById(sourceId);

            if (source == null)
            {
                throw new InvalidOperationException("Failed to copy action template! The source does not exist.");
            }

            Permission.DemandCopyAccess(typeof(ActionTemplate));
            Permission.DemandCreateAccess(hierarchy.ConfigId);
            
            if (targetName == null)
            {
                targetName = source.Name;
            }

            // INSERT ... SELECT copies linktable, description, pagetextid, helpid, flags and call
            // from the source row. Only vertical, config and name come from the parameters.
            var pageId = Connection.ExecuteIdentityInsert("portal_page", "pageid",
                "verticalid, configid, linktable, pagename, description, pagetextid, helpid, flags, call",
                "SELECT ",
                "?, ?, linktable, ?, description, pagetextid, helpid, flags, call FROM portal_page WHERE pageid = ?",
                hierarchy.VerticalId, hierarchy.ConfigId, targetName, sourceId
            );

            // Must run after the insert, because the copied argument rows need the new pageid.
            CopyArguments(pageId, sourceId);

            // Re-reading fills in the copy's arguments and columns before the history entry
            // records it.
            var copy = ReadById(pageId);
            UnitHistory.AddCopy(Connection, copy, source);

            return copy;
        }

        /// <summary>
        /// An id that does not exist is a no-op that still commits. Arguments are deleted before
        /// the page row, and all steps share one transaction. An exception, including a failed
        /// permission demand, leaves the transaction uncommitted.
        /// </summary>
        public void Delete(int pageId)
        {
            using (var transaction = Connection.BeginTransaction())
            {
                var actionTemplate = ReadById(pageId);

                if (actionTemplate != null)
                {
                    Permission.DemandDeleteAccess(actionTemplate);

                    DeleteArguments(pageId);
                    Connection.ExecuteStatement("DELETE FROM portal_page WHERE pageid = ?", pageId);
                    UnitHistory.AddDelete(Connection, actionTemplate);
                }

                transaction.Commit();
            }
        }

        public void Update(ActionTemplate actionTemplate, UnitHistoryInfo historyInfo = null)
        {
            Permission.DemandUpdateAccess(actionTemplate);

            // GroupName is stored in the pagetextid column. Vertical and config ids are never
            // changed by an update, and arguments are left as they are.
            Connection.ExecuteStatement("UPDATE portal_page SET pagename = ?, description = ?, pagetextid = ?, helpid = ?, flags = ?, call = ? WHERE pageid = ?",
                actionTemplate.Name,
                actionTemplate.Description,
                actionTemplate.GroupName,
                actionTemplate.HelpId,
                actionTemplate.Flags,
                actionTemplate.Target,
                actionTemplate.Id
            );

            UnitHistory.AddUpdate(Connection, actionTemplate, historyInfo);
        }

        /// <summary>
        /// Replaces every argument: all rows for the page are deleted, then each current argument
        /// is inserted again. Permission is demanded here and again inside Update.
        /// </summary>
        public void UpdateWithArguments(ActionTemplate actionTemplate, UnitHistoryInfo historyInfo = null)
        {
            Permission.DemandUpdateAccess(actionTemplate);

            Update(actionTemplate, historyInfo);

            DeleteArguments(actionTemplate.Id);
            foreach (var argument in actionTemplate.Arguments)
            {
                // Each insert uses the argument's own ActionTemplateId, not actionTemplate.Id, so
                // arguments must already carry the template's id.
                AddArguments(argument);
            }
        }

        #region Actiontemplate specifics

        private void AddArguments(ActionTemplateArgument argument)
        {
            // SortOrder goes through Sql.NullIfNegative before it is stored in nr.
            Connection.ExecuteStatement("INSERT INTO portal_page_arguments (pageid, parametername, description, argtype, argvalue, name2, nr, argdirection) VALUES (?,?,?,?,?,?,?,?)",
                                        argument.ActionTemplateId,
                                        argument.ArgumentName,
                                        argument.Description,
                                        argument.ArgumentTypeId,
                                        argument.DefaultValue,
                                        argument.AdditionalArgumentName,
                                        Sql.NullIfNegative(argument.SortOrder),
                                        argument.ArgumentDirection);
        }

        /// <summary>
        /// The new page id binds to the SELECT's first placeholder and the source id to the WHERE
        /// clause, so the parameter order matters.
        /// </summary>
        private void CopyArguments(int newPageId, int pageId)
        {
            const string sqlCommand =
"INSERT INTO portal_page_arguments (pageid, parametername, description, argtype, argvalue, name2, nr, argdirection) SELECT ?, parametername, description, argtype, argvalue, name2, nr, argdirection FROM portal_page_arguments WHERE pageid = ?";

            Connection.ExecuteStatement(sqlCommand, newPageId, pageId);
        }

        private void DeleteArguments(int pageId)
        {
            Connection.ExecuteStatement("DELETE FROM portal_page_arguments WHERE pageid = ?", pageId);
        }

        /// <summary>
        /// Turns a type list such as "Process+ContextMenu" into Process|Context. Null or empty
        /// input gives Application|Context|Process, and so does "All" anywhere in the list, which
        /// returns at once. Tokens match case-sensitively and are not trimmed, so "Process,
        /// Context" sets only Process. Unknown tokens are ignored, and if none match the result is
        /// 0, which matches no page in FindByType. ContextDataProvider is included only when
        /// "DataProvider" is named.
        /// </summary>
        private static int TypeToFlags(string type)
        {
            if (string.IsNullOrEmpty(type))
            {
                return (int)(ActionTemplateFlags.Application | ActionTemplateFlags.Context | ActionTemplateFlags.Process);
            }

            var types = type.Split(new[] { ',', ';', '+' });
            var flags = 0;

            foreach (var t in types)
            {
                switch (t)
                {
                    case "All": return (int)(ActionTemplateFlags.Application | ActionTemplateFlags.Context | ActionTemplateFlags.Process);
                    case "Process": flags |= (int)ActionTemplateFlags.Process; break;
                    case "Application":
                    case "ApplicationMenu": flags |= (int)ActionTemplateFlags.Application; break;
                    case "Context":
                    case "ContextMenu": flags |= (int)ActionTemplateFlags.Context; break;
                    case "DataProvider": flags |= (int)ActionTemplateFlags.ContextDataProvider; break;
                }
            }

            return flags;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Filters first and then takes the first template, so ProcessEntity runs only on the
        /// returned entity. An empty result gives null.
        /// </summary>
        private ActionTemplate GetFirstEntityOrDefault(IEntityWriter writer)
        {
            var result = EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<ActionTemplate>()).FirstOrDefault();

            return result == null ? null : ProcessEntity(result);
        }

        /// <summary>
        /// Processes each filtered template in place and returns the filtered collection itself.
        /// </summary>
        private IEntityCollection<ActionTemplate> GetEntities(IEntityWriter writer)
        {
            var actionTemplates = EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<ActionTemplate>());

            foreach (var entity in actionTemplates)
            {
                ProcessEntity(entity);
            }

            return actionTemplates;
        }

        /// <summary>
        /// Flags are combined with OR, so any flags already set on the entity are kept. A null from
        /// ComplementArguments or Wrap falls back to a new empty collection.
        /// </summary>
        private static ActionTemplate ProcessEntity(ActionTemplate entity)
        {
            if (!string.IsNullOrEmpty(entity.Target) && _legacyUrlRegex.IsMatch(entity.Target))
            {
                entity.Flags |= (int)ActionTemplateFlags.LegacyUrl;
            }

            entity.Arguments = EntityCollection.Wrap(ComplementArguments(entity.Arguments)) ?? EntityCollection.Create<ActionTemplateArgument>();

            return entity;
        }

        /// <summary>
        /// Null input yields null. LINQ OrderBy is stable, so arguments that compare equal keep
        /// their incoming order.
        /// </summary>
        private static IEnumerable<ActionTemplateArgument> ComplementArguments(IEnumerable<ActionTemplateArgument> arguments)
        {
            return arguments?.OrderBy(a => a, new ArgumentComparer());
        }

        // A comparer for ActionTemplateArguments.
        // The comparison prioritizes the sort order but orders arguments with equal sort order by name.
        // This is done explicitly to make sure the sort order is usable when value grids are created.
        // The ordering of the 'nr' field is not always trustworthy, as can for instance be seen with standard value grid layouts created from the '...and also for' context menu commands
        private class ArgumentComparer : IComparer<ActionTemplateArgument>
        {
            /// <summary>
            /// Nulls sort first, then lower SortOrder. Ties break on an ordinal name comparison, so
            /// uppercase letters sort before lowercase: for example, (2,"Zeta") comes before
            /// (2,"alpha"), and (1,"z") before both.
            /// </summary>
            public int Compare(ActionTemplateArgument x, ActionTemplateArgument y)
            {
                if (x == null && y == null) { return 0; }
                if (x == null) { return -1; }
                if (y == null) { return 1; }
                if (x.SortOrder < y.SortOrder) { return -1; }
                if (x.SortOrder > y.SortOrder) { return 1; }

                return string.CompareOrdinal(x.ArgumentName, y.ArgumentName);
            }
        }

        #endregion
    }
}
