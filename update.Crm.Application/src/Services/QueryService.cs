/*
 * Reads, saves, lists and deletes saved queries through command objects that CreateCommand hands
 * out. A saved query is stored either as a configuration unit or as a CRM query format. The read,
 * save, find and delete commands hold a reference to the service and share its private storage
 * helpers. Find turns a URI or a name into a SavedQuery, which holds either a configuration unit
 * with the scope it was found in or a format record id. WriteQueryFormat writes a format's header
 * and body, then its query information record. The configuration session, formats service and user
 * name are fetched from the service locator each time they are used, and the caller sets a
 * command's properties before executing it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using update.Configuration.Units;
using update.Crm.Configuration;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Formats;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Formats;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ConfigurationUriTools = update.Configuration.UriTools;
using IQueryService = update.Crm.Contracts.Services.IQueryService;
using IQueryUnitService = update.Configuration.Contracts.Services.IQueryService;

namespace update.Crm.Services
{
    /// <summary>
    /// Session-scoped service whose commands read, save, find and delete saved queries. A query is saved either as a
    /// query (or filter) unit of the configuration, named by a configuration unit URI
    /// (update://configuration/units/query/&lt;scope&gt;/&lt;name&gt;), or as a query format of the CRM (info area FT),
    /// named by a format URI (update://crm/formats/query/&lt;record id&gt;).
    /// </summary>
    [Export(typeof(IQueryService), Scope = "update/Session/CrmBase")]
    internal sealed class QueryService : IQueryService
    {
        /// <summary>
        /// The locator that every dependency is resolved from; the nested commands reach it through
        /// their owning service instance.
        /// </summary>
        private readonly IServiceLocator _services;

        public QueryService(IServiceLocator services)
        {
            // Rejecting null here means the property getters below never dereference a null
            // locator.
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            _services = services;
        }

        /// <summary>
        /// Matching is by exact type equality, so a type that only derives from or is implemented
        /// by one of the listed interfaces ends in NotSupportedException. Each call builds a new
        /// command, so property values set on one command are never seen by another.
        /// </summary>
        public T CreateCommand<T>() where T : ICommand
        {
            ICommand command = null;

            if (typeof(T) == typeof(IReadQueryCommand))
            {
                command = new ReadQueryCommand(this);
            }
            else if (typeof(T) == typeof(ISaveQueryCommand))
            {
                command = new SaveQueryCommand(this);
            }
            else if (typeof(T) == typeof(IFindQueriesCommand))
            {
                command = new FindQueriesCommand(this);
            }
            else if (typeof(T) == typeof(IDeleteQueryCommand))
            {
                command = new DeleteQueryCommand(this);
            }
            else if (typeof(T) == typeof(IExecuteQueryInBackgroundCommand))
            {
                // These two commands receive the locator directly rather than this service, so
                // they do not use the storage helpers below.
                command = new ExecuteQueryInBackgroundCommand(_services);
            }
            else if (typeof(T) == typeof(ISendQueryCommand))
            {
                command = new SendQueryCommand(_services);
            }

            if (command == null)
            {
                throw new NotSupportedException("A command with the specified type is not supported.");
            }

            // The cast cannot fail, because each branch built a class that implements the
            // interface it was matched against.
            return (T)command;
        }

        #region Storage

        /// <summary>
        /// Resolved from the locator on every access rather than held in a field.
        /// </summary>
        private IConfigurationSession ConfigurationSession
        {
            get { return _services.Get<IConfigurationSession>(); }
        }

        private IFormatsService Formats
        {
            get { return _services.Get<IFormatsService>(); }
        }

        /// <summary>
        /// The current session user's name. It is the key for looking up a user's own format by
        /// name and the default owner of a private format being saved.
        /// </summary>
        private string UserName
        {
            get { return _services.Get<ICrmBaseSession>().User.UserName; }
        }

        /// <summary>
        /// Writes the query into the query format's contents (a new or a read one): its header's name, private flag, user
        /// and the query's quick query and mail merge properties, and its body from the query command; the description,
        /// sharing and read-only flag go to the format's query information record (Q5).
        /// </summary>
        internal static FormatWriteResult WriteQueryFormat(IServiceLocator services, IFormatsService formats, IFormatContents<QueryFormatBody> contents,
            IQueryCommand query, QueryProperties properties, string name, bool isPrivate, string user, bool bypassPrivateCheck)
        {
            // The header is overwritten even when the contents were read from an existing format,
            // so a re-saved format takes the new name, owner and private flag.
            IFormatHeader header = contents.Header;
            header.Name = name;
            header.Private = isPrivate;
            header.User = user;
            header.QuickQuery = properties.QuickQuery;
            header.UsedByMailMerge = properties.UsedByMailMerge;
            contents.Body.FromQueryCommand(services, query);
            // The query information record is written after the contents because it is keyed by
            // the record id that this write returns, which a new format does not have before it is
            // written.
            FormatWriteResult result = formats.WriteContents(contents, bypassPrivateCheck);
            update.Crm.Data.FormatFlagWriter.SaveQ5RecordForQueryWithoutRightsCheck(services, result.RecordId.ToInt64(), new Bookmark
            {
                Name = name, OwnerUserName = user, IsPrivate = isPrivate, Description = properties.Description,
                SharedWith = properties.SharedWith, SharedToAll = properties.SharedToAll, IsReadOnly = properties.IsReadOnly
            }, QueryInformationType.CrmQuery, false);
            return result;
        }

        /// <summary>
        /// A saved query as it was found: a configuration unit, or the record id of a CRM format.
        /// </summary>
        private sealed class SavedQuery
        {
            /// <summary>
            /// Exactly one kind is filled. FindUnit sets Unit and Scope, and the format paths set
            /// only FormatId, so callers tell the kinds apart by testing Unit for null.
            /// </summary>
            public QueryDefinition Unit;
            public UnitLookupScope Scope;
            public RecordId FormatId;
        }

        /// <summary>
        /// Finds a saved query by its URI or else by its name: with an info area, the filter unit of that info area;
        /// otherwise a query unit of the configuration and a query format of the CRM (the user's private one before the
        /// public one) in the order of the storage mode. The database scope and reading from the save storage look in the
        /// CRM only. Returns null when nothing is found.
        /// </summary>
        private SavedQuery Find(Uri uri, string name, string infoAreaId, UnitLookupScope? scope, QueryStorageMode mode)
        {
            // A URI takes precedence over the name, info area, scope and storage mode, which are
            // all ignored on this path.
            if (uri != null)
            {
                if (update.Crm.UriTools.IsCrmUri(uri))
                {
                    FormatUriSegments format = update.Crm.UriTools.ParseFormatUri(uri);
                    // A format URI of another format type, or one whose record cannot be read,
                    // gives null rather than an exception.
                    return format.FormatType == FormatType.Query && Formats.Read(format.RecordId, 4) != null
                        ? new SavedQuery { FormatId = format.RecordId }
                        : null;
                }

                // Any URI that is not a CRM URI is parsed as a configuration unit URI, and the
                // scope inside that URI is used. A unit type other than filter or query throws in
                // FindUnit.
                ConfigurationUnitUriSegments unit = ConfigurationUriTools.ParseUnitUri(uri);
                return FindUnit(unit.UnitType, unit.UnitName, unit.UnitSubName, unit.Scope);
            }

            // Without a URI a name is required; an empty name throws here instead of returning
            // null.
            if (string.IsNullOrEmpty(name))
            {
                throw new InvalidOperationException("Failed to find the query! Neither a name nor an uri has been set.");
            }

            // An unset scope defaults to the configuration hierarchy.
            UnitLookupScope unitScope = scope ?? UnitLookupScope.ConfigurationHierarchy;
            // With an info area only the filter unit is looked up; the storage mode is not
            // consulted.
            if (!string.IsNullOrEmpty(infoAreaId))
            {
                // "FI.MyFilter" and "MyFilter" name the same filter of FI.
                string filterName = name.StartsWith(infoAreaId + ".", StringComparison.Ordinal) ? name.Substring(infoAreaId.Length + 1) : name;
                return FindUnit(UnitType.Filter, infoAreaId, filterName, unitScope);
            }

            if (scope == UnitLookupScope.Database)
            {
                // Overwriting the mode makes the name lookup below search formats only. For
                // example, Database scope with ConfigurationThanCrm still never looks at
                // configuration units.
                mode = QueryStorageMode.Crm;
            }

            // Worked modes: Crm means format only, CrmThanConfiguration means format then unit,
            // Configuration means unit only, and ConfigurationThanCrm means unit then format. Any
            // other value, such as None, gives unit then format, because crmFirst is false and the
            // second lookup still runs.
            bool crmFirst = mode == QueryStorageMode.Crm || mode == QueryStorageMode.CrmThanConfiguration;
            SavedQuery found = crmFirst ? FindFormat(name) : FindUnit(UnitType.Query, name, null, unitScope);
            if (found == null && mode != QueryStorageMode.Crm && mode != QueryStorageMode.Configuration)
            {
                found = crmFirst ? FindUnit(UnitType.Query, name, null, unitScope) : FindFormat(name);
            }

            return found;
        }

        private SavedQuery FindUnit(UnitType unitType, string name, string subName, UnitLookupScope scope)
        {
            QueryDefinition unit;
            // For filters, name is the info area id and subName is the filter name, as passed from
            // Find. The filter unit is assigned to a QueryDefinition variable, so both kinds
            // travel in SavedQuery.Unit.
            if (unitType == UnitType.Filter)
            {
                unit = ConfigurationSession.GetUnit<update.Configuration.Contracts.Filter>(name, subName, scope);
            }
            else if (unitType == UnitType.Query)
            {
                unit = ConfigurationSession.GetUnit<QueryDefinition>(name, scope);
            }
            else
            {
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Units of type '{0}' are no queries.", unitType));
            }

            // The scope the unit was found in is kept, so UnitUri and the delete command address
            // the unit in that same scope.
            return unit == null ? null : new SavedQuery { Unit = unit, Scope = scope };
        }

        private SavedQuery FindFormat(string name)
        {
            IBusinessObject format = Formats.Read(new FormatKeyByName { FormatType = FormatType.Query, FormatName = name, UserName = UserName })
                                     ?? Formats.Read(new FormatKeyByName { FormatType = FormatType.Query, FormatName = name });

            // Only the record id is kept; the read command reads the full contents again by this
            // id.
            return format == null ? null : new SavedQuery { FormatId = format.Uid.RecordId };
        }

        /// <summary>
        /// Builds the URI of a found unit in the scope it was found in. For example, filter
        /// MyFilter of FI found in the configuration hierarchy gives a filter URI with that scope,
        /// FI and MyFilter. The info area id and query name fall back to UnitName when they are
        /// null.
        /// </summary>
        private static Uri UnitUri(SavedQuery query)
        {
            var filter = query.Unit as update.Configuration.Contracts.Filter;
            return filter != null
                ? ConfigurationUriTools.CreateUri(UnitType.Filter, query.Scope, filter.InfoAreaId ?? filter.UnitName, filter.Name)
                : ConfigurationUriTools.CreateUri(UnitType.Query, query.Scope, query.Unit.Name ?? query.Unit.UnitName);
        }

        #endregion

        #region Commands

        private sealed class ReadQueryCommand : IReadQueryCommand
        {
            private readonly QueryService _service;

            public ReadQueryCommand(QueryService service)
            {
                _service = service;
            }

            public UnitLookupScope? Scope { get; set; }

            public string Name { get; set; }

            public Uri Uri { get; set; }

            /// <summary>
            /// Holds the stored form of the last query read: the QueryDefinition unit or the format
            /// contents.
            /// </summary>
            public object OriginalQueryDefinition { get; private set; }

            public string InfoAreaId { get; set; }

            public QueryStorageMode LoadStorageMode { get; set; }

            public bool ReadFromSaveStorage { get; set; }

            /// <summary>
            /// The explicit ICommand implementation runs the typed Execute and discards its result.
            /// </summary>
            void ICommand.Execute()
            {
                Execute();
            }

            /// <summary>
            /// Returns null when no saved query matches. A query format gets its description, sharing and read-only flag from
            /// its query information record (Q5).
            /// </summary>
            public IQueryCommand Execute()
            {
                IServiceLocator services = _service._services;
                // ReadFromSaveStorage forces Crm mode, so a lookup by name searches only query
                // formats; with a URI the mode has no effect.
                SavedQuery found = _service.Find(Uri, Name, InfoAreaId, Scope, ReadFromSaveStorage ? QueryStorageMode.Crm : LoadStorageMode);
                if (found == null)
                {
                    return null;
                }

                if (found.Unit != null)
                {
                    OriginalQueryDefinition = found.Unit;
                    IQueryCommand query = QueryDefinitionAdapter.ToQueryCommand(services, found.Unit);
                    // The URI is rebuilt from the found unit and its scope, so a query found by
                    // name comes back with a URI that addresses it directly.
                    query.Properties.Uri = UnitUri(found);
                    return query;
                }

                IFormatContents<QueryFormatBody> contents = _service.Formats.ReadContents<QueryFormatBody>(found.FormatId);
                OriginalQueryDefinition = contents;
                IQueryCommand format = contents.Body.ToQueryCommand(services);
                var information = new Bookmark();
                // When no information record exists, the description, sharing and read-only values
                // stay as the format body produced them.
                if (update.Crm.Data.FormatFlagWriter.ReadQ5RecordDataForQueryWithoutRightsCheck(services, found.FormatId.ToInt64(), information, QueryInformationType.CrmQuery))
                {
                    format.Properties.Description = information.Description;
                    format.Properties.SharedWith = information.SharedWith;
                    format.Properties.SharedToAll = information.SharedToAll;
                    format.Properties.IsReadOnly = information.IsReadOnly;
                }

                return format;
            }
        }

        private sealed class SaveQueryCommand : ISaveQueryCommand
        {
            private readonly QueryService _service;

            public SaveQueryCommand(QueryService service)
            {
                _service = service;
            }

            public IQueryCommand QueryCommand { get; set; }

            public bool IsFilter { get; set; }

            public Uri Uri { get; set; }

            public QueryStorageMode SaveStorageMode { get; set; }

            /// <summary>
            /// A filter becomes a filter unit of the configuration. A query is saved as a query format of the CRM
            /// (replacing the format of its URI, or the one of the same name and owner) unless the storage mode names the
            /// configuration first; with a second storage, that one is used when saving to the first fails. Uri is set to
            /// the saved query's URI.
            /// </summary>
            public void Execute()
            {
                if (QueryCommand == null)
                {
                    // Saving needs a query command; the remaining properties have defaults.
                    throw new InvalidOperationException("Failed to save the query! Missing value for property 'QueryCommand'.");
                }

                // Null properties are replaced by an empty set, so the name check below throws
                // ArgumentException instead of a null reference exception.
                QueryProperties properties = QueryCommand.Properties ?? new QueryProperties();
                if (string.IsNullOrEmpty(properties.Name))
                {
                    throw new ArgumentException("Failed to save the query! The query has no name.");
                }

                // The filter path ignores the storage mode and always writes to the private scope.
                if (IsFilter)
                {
                    var filter = QueryDefinitionAdapter.ToFilter(_service._services, QueryCommand);
                    _service.ConfigurationSession.GetUnitService<IFilterService>().UpdateUnit(filter, UnitLookupOptions.Private);
                    // The returned URI uses the private scope and the filter's info area, matching
                    // where UpdateUnit stored it.
                    Uri = ConfigurationUriTools.CreateUri(UnitType.Filter, UnitLookupScope.Private, filter.InfoAreaId, filter.Name);
                    return;
                }

                // Worked modes: Configuration saves a unit only, ConfigurationThanCrm saves a unit
                // and falls back to a format, CrmThanConfiguration saves a format and falls back
                // to a unit, and Crm or None saves a format with no fallback.
                bool configurationFirst = SaveStorageMode == QueryStorageMode.Configuration || SaveStorageMode == QueryStorageMode.ConfigurationThanCrm;
                bool hasSecond = SaveStorageMode == QueryStorageMode.CrmThanConfiguration || SaveStorageMode == QueryStorageMode.ConfigurationThanCrm;
                try
                {
                    Uri = configurationFirst ? SaveUnit(properties) : SaveFormat(properties);
                }
                catch (Exception)
                {
                    // Without a second storage the original exception is rethrown with its stack
                    // trace. When the fallback save also throws, its exception propagates instead
                    // of the first one.
                    if (!hasSecond)
                    {
                        throw;
                    }

                    Uri = configurationFirst ? SaveFormat(properties) : SaveUnit(properties);
                }
            }

            private Uri SaveUnit(QueryProperties properties)
            {
                QueryDefinition unit = QueryDefinitionAdapter.ToQueryDefinition(_service._services, QueryCommand);
                // The unit is written to the private scope.
                _service.ConfigurationSession.GetUnitService<IQueryUnitService>().UpdateUnit(unit, UnitLookupScope.Private, UnitLookupScope.Private, false);
                // The URI is built from properties.Name, the name the save was checked against.
                return ConfigurationUriTools.CreateUri(UnitType.Query, UnitLookupScope.Private, properties.Name);
            }

            private Uri SaveFormat(QueryProperties properties)
            {
                IFormatsService formats = _service.Formats;
                // The command's own Uri, which a previous Execute also sets, takes precedence over
                // the query's Uri. So running the same command twice rewrites the format saved the
                // first time rather than creating a second one. A configuration URI, or a CRM URI
                // with an invalid record id, leads to new contents.
                Uri uri = Uri ?? properties.Uri;
                IFormatContents<QueryFormatBody> contents = null;
                if (uri != null && update.Crm.UriTools.IsCrmUri(uri))
                {
                    RecordId recordId = update.Crm.UriTools.ParseFormatUri(uri).RecordId;
                    contents = recordId.IsValid ? formats.ReadContents<QueryFormatBody>(recordId) : null;
                }

                contents = contents ?? formats.CreateContents<QueryFormatBody>(FormatType.Query);
                // A private format belongs to its user; a public one to nobody.
                FormatWriteResult result = WriteQueryFormat(_service._services, formats, contents, QueryCommand, properties,
                    properties.Name, properties.Private, properties.Private ? properties.User ?? _service.UserName : null, bypassPrivateCheck: false);
                // The URI is built from the record id of the write, which for new contents is the
                // newly assigned id.
                return QueryFormatTools.CreateUri(result.RecordId);
            }
        }

        private sealed class FindQueriesCommand : IFindQueriesCommand
        {
            private readonly QueryService _service;

            public FindQueriesCommand(QueryService service)
            {
                _service = service;
                // By default both public and private queries are listed.
                IncludePublic = true;
                IncludePrivate = true;
            }

            public bool IncludePublic { get; set; }

            public bool IncludePrivate { get; set; }

            public bool IncludeHidden { get; set; }

            public string InfoAreaId { get; set; }

            /// <summary>
            /// Zero or a negative value means no limit, as applied at the end of Execute.
            /// </summary>
            public int MaxRows { get; set; }

            public IFilterNode Filter { get; set; }

            public QueryStorageMode LoadStorageMode { get; set; }

            public ICollection<IBookmark> Results { get; set; }

            void ICommand.Execute()
            {
                Execute();
            }

            /// <summary>
            /// With an info area, the filter units of that info area; otherwise the query units of the configuration
            /// (public ones) and the CRM's query formats, the user's private ones and the public ones, as included.
            /// Sorted by name and cut to MaxRows when that is positive.
            /// </summary>
            public ICollection<IBookmark> Execute()
            {
                var bookmarks = new List<IBookmark>();
                IConfigurationSession session = _service.ConfigurationSession;

                // With an info area, the include flags and the storage mode are not consulted, and
                // only filter units are listed.
                if (!string.IsNullOrEmpty(InfoAreaId))
                {
                    UnitList filters = session.GetUnitService<IFilterService>().GetUnitList(InfoAreaId, UnitLookupOptions.ConfigurationHierarchy);
                    bookmarks.AddRange(Bookmarks(filters, item => ConfigurationUriTools.CreateUri(UnitType.Filter, UnitLookupScope.ConfigurationHierarchy, InfoAreaId, item.Name)));
                }
                else
                {
                    // Configuration query units are listed only for public requests and are
                    // skipped in Crm mode; IncludePrivate alone adds no configuration units.
                    if (IncludePublic && LoadStorageMode != QueryStorageMode.Crm)
                    {
                        UnitList queries = session.GetUnitService<IQueryUnitService>().GetUnitList(UnitLookupOptions.ConfigurationHierarchy);
                        bookmarks.AddRange(Bookmarks(queries, item => ConfigurationUriTools.CreateUri(UnitType.Query, UnitLookupScope.ConfigurationHierarchy, item.Name)));
                    }

                    // Formats are skipped only in Configuration mode; every other mode, None
                    // included, lists them.
                    if (LoadStorageMode != QueryStorageMode.Configuration)
                    {
                        if (IncludePrivate)
                        {
                            bookmarks.AddRange(_service.Formats.FindAsBookmarks(new FormatFindOptions { FormatType = (int)FormatType.Query, FormatScope = FormatScope.Private }));
                        }

                        if (IncludePublic)
                        {
                            bookmarks.AddRange(_service.Formats.FindAsBookmarks(new FormatFindOptions { FormatType = (int)FormatType.Query, FormatScope = FormatScope.Public }));
                        }
                    }
                }

                // OrderBy is a stable sort, so entries with equal names keep the order in which
                // they were added: configuration units first, then private formats, then public
                // ones. With MaxRows 10 and 25 entries, the first 10 after sorting are kept.
                IEnumerable<IBookmark> results = bookmarks.OrderBy(bookmark => bookmark.Name, StringComparer.CurrentCultureIgnoreCase);
                // ToList materializes the sorted sequence, so Results is a fixed list and does not
                // re-run the queries when it is enumerated.
                Results = (MaxRows > 0 ? results.Take(MaxRows) : results).ToList();
                return Results;
            }

            private static IEnumerable<IBookmark> Bookmarks(UnitList units, Func<UnitListItem, Uri> uri)
            {
                // A missing list or missing items give no bookmarks rather than an exception.
                if (units == null || units.Items == null)
                {
                    return Enumerable.Empty<IBookmark>();
                }

                // The projection runs when AddRange enumerates it. The label falls back to the
                // unit name when it is missing or empty, and the mail merge flag is a bit test on
                // the unit's options.
                return units.Items.Select(item => (IBookmark)new Bookmark
                {
                    Uri = uri(item),
                    Name = item.Name,
                    Label = item.Label != null && !string.IsNullOrEmpty(item.Label.Text) ? item.Label.Text : item.Name,
                    CreationTime = item.CreationTime,
                    LastWriteTime = item.LastWriteTime,
                    OwnerUserName = item.UserName,
                    IsUsedByMailMerge = (item.Options & (int)QueryDefinitionOptions.UsedByMailMerge) != 0
                });
            }
        }

        private sealed class DeleteQueryCommand : IDeleteQueryCommand
        {
            private readonly QueryService _service;

            public DeleteQueryCommand(QueryService service)
            {
                _service = service;
            }

            public UnitLookupScope? Scope { get; set; }

            public string Name { get; set; }

            public Uri Uri { get; set; }

            public string InfoAreaId { get; set; }

            /// <summary>
            /// Deletes the saved query found as IReadQueryCommand finds it (a query format with its query information record);
            /// throws when there is none.
            /// </summary>
            public void Execute()
            {
                // Mode None searches configuration units first, then formats by name, as traced in
                // Find.
                SavedQuery found = _service.Find(Uri, Name, InfoAreaId, Scope, QueryStorageMode.None);
                if (found == null)
                {
                    // The message names the URI when one was set, otherwise the name.
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to delete the query! Query '{0}' was not found.", (object)Uri ?? Name));
                }

                if (found.Unit == null)
                {
                    // The format is deleted first, then its query information record, which is
                    // keyed by the same record id as an Int64.
                    _service.Formats.Delete(found.FormatId);
                    update.Crm.Data.FormatFlagWriter.DeleteQ5Record(_service._services, found.FormatId.ToInt64(), QueryInformationType.CrmQuery);
                }
                else if (found.Unit is update.Configuration.Contracts.Filter)
                {
                    // The filter's unit name and sub-name are its info area and filter name, and
                    // the deletion uses the scope the filter was found in.
                    _service.ConfigurationSession.GetUnitService<IFilterService>().DeleteUnit(UnitName.Create(UnitType.Filter, found.Unit.UnitName, found.Unit.UnitSubName), new UnitLookupOptions(found.Scope));
                }
                else
                {
                    // The query unit is deleted in the scope it was found in.
                    _service.ConfigurationSession.GetUnitService<IQueryUnitService>().DeleteUnit(UnitName.Create(UnitType.Query, found.Unit.UnitName), found.Scope);
                }
            }
        }

        #endregion
    }
}
