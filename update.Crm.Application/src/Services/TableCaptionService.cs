/*
 * Reads the captions of CRM records. A configured TableCaption unit is picked from the first name
 * that resolves, then the info area id, then a default caption. A TableCaptionBuilder made for
 * that unit reads each record's fields and formats them into a text and extra lines. Read
 * dispatches on the request's concrete type to collect records from an explicit list, a link,
 * favorites, a find command or a query, and hands them to one builder per request or per record.
 * The builder keeps its caption, optional query, formatter and the alias saved by ExtendQuery as
 * state, so ExtendQuery must run before a row is built if a node other than the root is meant.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.BusinessObjects;
using update.Crm.Configuration;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Collections;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ITableCaptionUnitService = update.Configuration.Contracts.Services.ITableCaptionService;

namespace update.Crm.Services
{
    /// <summary>
    /// The table captions of records: a TableCaption unit of the configuration names the fields of a record (of its own
    /// info area or of a record linked to it) and a format text that places their values by number ("%1, %2" or "{1}"); a special
    /// format stands in when all of its fields are empty. Init must run before any other member is used.
    /// </summary>
    [Export(typeof(ITableCaptionService), Scope = "update/Session/CrmBase")]
    internal sealed class TableCaptionService : ITableCaptionService, IInitAndDisposableService
    {
        /// <summary>
        /// Set by Init and cleared by Dispose; every member that reaches Configuration or another
        /// service goes through it, so none of them works before Init or after Dispose.
        /// </summary>
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        private IConfigurationSession Configuration
        {
            // Fetched from the locator on each use rather than cached, so it always returns what
            // the locator holds at that moment.
            get { return _services.Get<IConfigurationSession>(); }
        }

        public TableCaption GetConfigurationUnit(params string[] tableCaptionNames)
        {
            // The cast selects the IEnumerable overload; without it a string[] argument would bind
            // back to this params overload and recurse.
            return GetConfigurationUnit((IEnumerable<string>)tableCaptionNames);
        }

        /// <summary>
        /// The first of the names that names a table caption; null when none does.
        /// </summary>
        public TableCaption GetConfigurationUnit(IEnumerable<string> tableCaptionNames)
        {
            // A null sequence reads as empty, and empty names are skipped without asking the
            // configuration; for example, names [null, "", "A"] return the unit named A if it
            // exists.
            foreach (string name in tableCaptionNames ?? new string[0])
            {
                TableCaption unit = string.IsNullOrEmpty(name) ? null : Configuration.GetUnit<TableCaption>(name);
                if (unit != null)
                {
                    return unit;
                }
            }
            return null;
        }

        public TableCaption GetConfigurationUnitOrDefault(string infoAreaId, params string[] tableCaptionNames)
        {
            // Cast for the same reason as in GetConfigurationUnit: it selects the sequence
            // overload instead of recursing.
            return GetConfigurationUnitOrDefault(infoAreaId, (IEnumerable<string>)tableCaptionNames);
        }

        /// <summary>
        /// The first table caption of the names or of the info area; else the configuration's default caption of the
        /// info area (its reference text).
        /// </summary>
        public TableCaption GetConfigurationUnitOrDefault(string infoAreaId, IEnumerable<string> tableCaptionNames)
        {
            // The info area id itself is tried as a caption name after the given names; for names
            // ["X"] and info area "FI" the lookup order is X, then FI, then the unit service's
            // default for FI.
            return GetConfigurationUnit((tableCaptionNames ?? new string[0]).Concat(new[] { infoAreaId }))
                ?? Configuration.GetUnitService<ITableCaptionUnitService>().CreateDefaultTableCaption(infoAreaId);
        }

        public ITableCaptionBuilder CreateBuilder()
        {
            // Each call returns a fresh builder with no caption set; its Caption getter throws
            // until TableCaption is assigned.
            return new TableCaptionBuilder(_services);
        }

        public IEnumerable<ITableCaptionBuilderResultCollection> Read(IEnumerable<ReadTableCaptionsBase> requests, IDictionary<string, object> parameters = null)
        {
            if (requests == null)
            {
                throw new ArgumentNullException("requests");
            }
            // ToList runs every request now, so a failing request throws here rather than during
            // later enumeration, and the results keep the order of the requests.
            return requests.Select(request => Read(request, parameters)).ToList();
        }

        /// <summary>
        /// The captions of the records that the request names: its records, the records linked to a record, the
        /// favorites of an info area, or the records of a filter or a query.
        /// </summary>
        public ITableCaptionBuilderResultCollection Read(ReadTableCaptionsBase request, IDictionary<string, object> parameters = null)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // The request types are tried in this order with as-casts, and the first matching type
            // handles the request.
            var records = request as ReadTableCaptionsRecords;
            if (records != null)
            {
                var result = new TableCaptionResultCollection();
                foreach (UidAndTableCaptionName record in records.Records ?? new UidAndTableCaptionName[0])
                {
                    // The record's own names come before the request's names, so a record can
                    // choose a different caption than the request; null names are dropped later in
                    // Builder.
                    IEnumerable<string> names = new[] { record.TableCaptionName }.Concat(record.AlternativeTableCaptionNames ?? new string[0]);
                    // A builder is made per record because each record may name its own caption
                    // and belong to its own info area.
                    result.Add(Builder(record.Uid.InfoAreaId, names.Concat(Names(request, null))).Build(record.Uid));
                }
                return result;
            }

            var linked = request as ReadTableCaptionsLinked;
            if (linked != null)
            {
                // Only the source record's uid is set before the link is resolved by name; when no
                // linked record is found, the result is an empty collection rather than an error.
                IBusinessObject bo = new BusinessObject(_services, linked.Uid.InfoAreaId) { Uid = linked.Uid }.GetLinkedBusinessObject(linked.LinkName);
                var result = new TableCaptionResultCollection();
                if (bo != null)
                {
                    result.Add(Builder(bo.Uid.InfoAreaId, Names(request, null)).Build(bo.Uid));
                }
                return result;
            }

            var linkName = request as ReadTableCaptionsLinkName;
            if (linkName != null)
            {
                // the records of the caption's info area that the link (by its name) joins to the record
                TableCaption caption = GetConfigurationUnit(Names(request, null));
                // Unlike the other branches there is no info area default here, because the
                // caption's own info area decides which records are searched.
                if (caption == null)
                {
                    throw new ArgumentException("Failed to read table captions! The request names no table caption.");
                }
                return Captions(request, caption.InfoAreaId, find => find.LinkedTo(linkName.LinkUid.AsLink(linkName.LinkName)));
            }

            var link = request as ReadTableCaptionsLink;
            if (link != null)
            {
                // Here the info area comes from the request itself, so the builder can fall back
                // to that info area's default caption.
                return Captions(request, link.InfoAreaId, find => find.LinkedTo(link.Link.AsLink()));
            }

            var favorites = request as ReadTableCaptionsFavorites;
            if (favorites != null)
            {
                var find = _services.Get<IFavoritesService>().CreateCommand<IFindFavoritesCommand>();
                find.InfoAreaId = favorites.InfoAreaId;
                find.Applications = FavoriteApplications.InfoAreaFavorites;
                // FirstRows wins when it is positive; otherwise the request's MaxRows limits the
                // favorites.
                find.MaxRows = favorites.FirstRows > 0 ? favorites.FirstRows : request.MaxRows;
                var result = new TableCaptionResultCollection { MoreRowsExist = false };
                foreach (IFavorite favorite in find.Execute())
                {
                    result.Add(Builder(favorite.RecordUid.InfoAreaId, Names(request, null)).Build(favorite.RecordUid));
                }
                // MoreRowsExist is read after Execute so that it reflects the finished search.
                result.MoreRowsExist = find.MoreRowsExist;
                return result;
            }

            var filter = request as ReadTableCaptionsFilter;
            if (filter != null)
            {
                // A named filter takes precedence over the statement; a name that resolves to no
                // unit throws in UnitOf rather than falling back to the statement.
                IQueryCommand query = !string.IsNullOrEmpty(filter.FilterName)
                    ? QueryDefinitionAdapter.ToQueryCommand(_services, UnitOf<update.Configuration.Contracts.Filter>(filter.FilterName))
                    : new QueryCommand(filter.FilterStatement);
                return Captions(request, query, filter.Link, filter.LinkName, filter.SkipRows);
            }

            var queryRequest = request as ReadTableCaptionsQuery;
            if (queryRequest != null)
            {
                // The same rule as for filters: a query name wins over the statement, and an
                // unknown name throws.
                IQueryCommand query = !string.IsNullOrEmpty(queryRequest.QueryName)
                    ? QueryDefinitionAdapter.ToQueryCommand(_services, UnitOf<QueryDefinition>(queryRequest.QueryName))
                    : new QueryCommand(queryRequest.QueryStatement);
                return Captions(request, query, queryRequest.Link, queryRequest.LinkName, queryRequest.SkipRows);
            }

            // Reached only for request types that none of the branches above accept.
            throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Failed to read table captions! Requests of type '{0}' are not supported.", request.GetType().Name));
        }

        /// <summary>
        /// Throws instead of returning null, so a wrong filter or query name surfaces as an
        /// ArgumentException that names the unit type and the name.
        /// </summary>
        private T UnitOf<T>(string name) where T : UnitBase, new()
        {
            T unit = Configuration.GetUnit<T>(name);
            if (unit == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to read table captions! The {0} '{1}' does not exist.", typeof(T).Name, name));
            }
            return unit;
        }

        private static IEnumerable<string> Names(ReadTableCaptionsBase request, string infoAreaId)
        {
            // A null TableCaptionName or a null alternative becomes a null entry; Builder drops
            // empty names before any lookup.
            return new[] { request.TableCaptionName }.Concat(request.AlternativeTableCaptionNames ?? new string[0]).Concat(new[] { infoAreaId });
        }

        /// <summary>
        /// The builder of the first caption of the names (placeholders replaced, the info area's ids last), else of the
        /// info area's default caption.
        /// </summary>
        private ITableCaptionBuilder Builder(string infoAreaId, IEnumerable<string> names)
        {
            // Empty names are removed before TableCaptionTools sees them, and ToList fixes the
            // sequence so that it is not enumerated twice.
            IEnumerable<string> all = TableCaptionTools.GetTableCaptionNames(_services, infoAreaId, names.Where(n => !string.IsNullOrEmpty(n)).ToList());
            return this.CreateBuilder(GetConfigurationUnitOrDefault(infoAreaId, all));
        }

        /// <summary>
        /// Runs a find on the info area, narrowed by the restrict callback, and captions every hit
        /// with a single builder.
        /// </summary>
        private ITableCaptionBuilderResultCollection Captions(ReadTableCaptionsBase request, string infoAreaId, Action<IFindCommand> restrict)
        {
            IFindCommand find = _services.GetInfoAreaService(infoAreaId).CreateCommand<IFindCommand>();
            restrict(find);
            // A MaxRows of zero or less leaves the find's own limit untouched.
            if (request.MaxRows > 0)
            {
                find.LimitTo(request.MaxRows);
            }
            ITableCaptionBuilder builder = Builder(infoAreaId, Names(request, null));
            // Execute must run before Results is enumerated, and MoreRowsExist is taken from that
            // same execution.
            var result = new TableCaptionResultCollection { MoreRowsExist = find.Execute().ResultSet.MoreRowsExist };
            foreach (IBusinessObject bo in find.Results)
            {
                result.Add(builder.Build(bo.Uid));
            }
            return result;
        }

        /// <summary>
        /// Runs a prepared query with the request's paging and captions its rows with the caption
        /// chosen for the query's root info area.
        /// </summary>
        private ITableCaptionBuilderResultCollection Captions(ReadTableCaptionsBase request, IQueryCommand query, LinkRecordUid link, string linkName, int skipRows)
        {
            // A missing or invalid link leaves the query's links as they are; a valid link
            // replaces them and uses the link name when one is given.
            if (link != null && link.IsValid)
            {
                query.Links = new List<IBusinessObjectLink> { string.IsNullOrEmpty(linkName) ? link.AsLink() : link.AsLink(linkName) };
            }
            query.SkipRows = skipRows;
            query.MaxRows = request.MaxRows;
            IQueryResultSet results = query.Execute(_services);
            // The caption follows the info area the statement starts at; Build(results) then uses
            // column 0, because no alias is passed and this builder was never extended.
            ITableCaptionBuilder builder = Builder(query.Statement.Root.InfoAreaId, Names(request, null));
            return builder.Build(results);
        }

        /// <summary>
        /// Builds the captions of one table caption unit.
        /// </summary>
        private sealed class TableCaptionBuilder : ITableCaptionBuilder
        {
            private readonly IServiceLocator _services;

            public TableCaptionBuilder(IServiceLocator services)
            {
                _services = services;
            }

            public ICatalogValuesCache CatalogValuesCache { get; set; }

            public bool UseOptimizedReads { get; set; }

            public TableCaption TableCaption { get; set; }

            /// <summary>
            /// When set, Build() runs this query instead of BuildQuery, and Linked uses its
            /// positive MaxRows as the find limit.
            /// </summary>
            public IQueryCommand Query { get; set; }

            /// <summary>
            /// When set, it replaces bo.Get for reading a field's value in Value; a null it returns
            /// becomes an empty string.
            /// </summary>
            public FieldValueFormatter FieldValueFormatter { get; set; }

            public Func<string, string> PlaceholderValueProvider { get; set; }

            /// <summary>The alias of the node that ExtendQuery added the caption's fields to.</summary>
            private string _extendedAlias;

            /// <summary>
            /// Every member that needs the caption reads it through here, so a builder without a
            /// TableCaption fails with InvalidOperationException instead of a null reference.
            /// </summary>
            private TableCaption Caption
            {
                get
                {
                    if (TableCaption == null)
                    {
                        throw new InvalidOperationException("Failed to build table captions! No table caption has been set.");
                    }
                    return TableCaption;
                }
            }

            /// <summary>The caption's fields in the order of their numbers.</summary>
            private IList<TableCaptionField> Fields
            {
                // Recomputed on each access; a null field list reads as empty, and sorting by
                // Index makes a field's position here match its position in the values array.
                get { return (Caption.Fields ?? new TableCaptionField[0]).OrderBy(f => f.Index).ToList(); }
            }

            /// <summary>The ids of the caption's fields of its own info area.</summary>
            private int[] OwnFieldIds(string infoAreaId)
            {
                // Fields with a negative id (the reference text) and fields of other info areas
                // are left out, because Value reads the latter through links; Distinct reads a
                // field that appears twice only once, and a field without an info area counts as
                // the record's own.
                return Fields.Where(f => f.FieldId >= 0 && (string.IsNullOrEmpty(f.InfoAreaId) || f.InfoAreaId == infoAreaId)).Select(f => f.FieldId).Distinct().ToArray();
            }

            public TableCaptionResultItem Build(RecordUid uid)
            {
                TableCaption caption = Caption;
                var item = new TableCaptionResultItem { Uid = uid, TableCaptionConfig = caption };
                // An invalid uid gives an item with only the uid and the caption set, and nothing
                // is read.
                if (!uid.IsValid)
                {
                    return item;
                }
                // Only the caption's own fields are read; when the record is absent, the bare item
                // comes back without RecordExists being set.
                IBusinessObject bo = _services.GetInfoAreaService(uid.InfoAreaId).Read(uid.RecordId, OwnFieldIds(uid.InfoAreaId));
                if (bo == null)
                {
                    return item;
                }
                item.RecordExists = true;
                return Fill(item, bo);
            }

            /// <summary>
            /// The caption's values from the record; the first line of the formatted text is the text, the lines below
            /// it are the additional texts.
            /// </summary>
            private TableCaptionResultItem Fill(TableCaptionResultItem item, IBusinessObject bo)
            {
                IList<TableCaptionField> fields = Fields;
                // The values keep the order of the fields, and Format relies on this when it maps
                // a field number to an index.
                item.Values = fields.Select(f => Value(bo, f)).ToArray();
                // Split always returns at least one element, so lines[0] exists even for an empty
                // text; both CRLF and LF line ends separate the lines.
                string[] lines = Format(Caption, fields, item.Values).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                item.Text = lines[0];
                // AdditionalTexts is null, not empty, when the formatted text has a single line.
                item.AdditionalTexts = lines.Length > 1 ? lines.Skip(1).ToList() : null;
                return item;
            }

            public TableCaptionResultItem Build(IBusinessObject bo)
            {
                if (bo == null)
                {
                    throw new ArgumentNullException("bo");
                }
                // The record is read again by its uid instead of using the values bo already
                // holds.
                return Build(bo.Uid);
            }

            public ITableCaptionBuilderResultCollection Build(IBusinessObjectLink link)
            {
                var result = new TableCaptionResultCollection();
                // Each linked record the find returns is read once more, because each is captioned
                // through Build(RecordUid).
                foreach (IBusinessObject bo in Linked(link))
                {
                    result.Add(Build(bo.Uid));
                }
                return result;
            }

            public TableCaptionResultItem BuildFirst(IBusinessObjectLink link)
            {
                IBusinessObject bo = Linked(link).FirstOrDefault();
                // Null when the link finds no record.
                return bo == null ? null : Build(bo.Uid);
            }

            public ITableCaptionBuilderResultCollection Build()
            {
                // Without a preset Query, a new query on the caption's info area is built on every
                // call.
                return Build((Query ?? BuildQuery()).Execute(_services));
            }

            public ITableCaptionBuilderResultCollection Build(IEnumerable<RecordUid> uids)
            {
                var result = new TableCaptionResultCollection();
                // A null sequence gives an empty collection.
                foreach (RecordUid uid in uids ?? new RecordUid[0])
                {
                    result.Add(Build(uid));
                }
                return result;
            }

            public ITableCaptionBuilderResultCollection Build(IQueryResultSet results)
            {
                return Build(results, null);
            }

            public ITableCaptionBuilderResultCollection Build(IQueryResultSet results, string alias)
            {
                if (results == null)
                {
                    throw new ArgumentNullException("results");
                }
                var result = new TableCaptionResultCollection { MoreRowsExist = results.MoreRowsExist };
                foreach (IResultSetRow row in results.Rows)
                {
                    // Each row goes through the row overload with onlyIfExists false, so rows
                    // without a record still add an item and the item count matches the row count.
                    result.Add(Build(results, row, alias));
                }
                return result;
            }

            public string BuildText(IResultSet results, IIndexedCollection<IBusinessObject> row)
            {
                TableCaptionResultItem item = Build(results, row);
                // The null check covers the onlyIfExists path of Build; with the default false,
                // Build never returns null.
                return item == null ? null : item.Text;
            }

            /// <summary>
            /// The caption of the row's record of the node with the alias (when none is given, the node that ExtendQuery
            /// extended, else the root node); when the row holds no record there, an empty caption, or null when only
            /// existing records are asked for.
            /// </summary>
            public TableCaptionResultItem Build(IResultSet results, IIndexedCollection<IBusinessObject> row, string alias = null, bool onlyIfExists = false)
            {
                if (results == null)
                {
                    throw new ArgumentNullException("results");
                }
                if (row == null)
                {
                    throw new ArgumentNullException("row");
                }
                // An explicit alias wins over the one saved by ExtendQuery; when both are null,
                // the column with index 0 is used, for example the root of a query that was never
                // extended.
                alias = alias ?? _extendedAlias;
                IResultSetColumn column = results.Columns.FirstOrDefault(c => alias == null ? c.ColumnIndex == 0 : c.Alias == alias);
                if (column == null)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to build table caption! The results hold no node '{0}'.", alias));
                }
                // A row with fewer entries than the column index is treated as holding no record.
                IBusinessObject bo = column.ColumnIndex < row.Count ? row[column.ColumnIndex] : null;
                if (bo != null && !bo.Uid.IsValid && !onlyIfExists)
                {
                    // a row of no stored record (a count, for example) is captioned from its own values
                    return Fill(new TableCaptionResultItem { Uid = RecordUid.Invalid, TableCaptionConfig = Caption }, bo);
                }
                if (bo == null || !bo.Uid.IsValid)
                {
                    return onlyIfExists ? null : new TableCaptionResultItem { Uid = RecordUid.Invalid, TableCaptionConfig = Caption };
                }
                // A stored record is read again by its uid, so the row only has to carry the
                // record's identity, not the caption's fields.
                return Build(bo.Uid);
            }

            /// <summary>
            /// A query of the caption's info area that reads the caption's own fields.
            /// </summary>
            public IQueryCommand BuildQuery()
            {
                var query = new QueryCommand();
                // The root's alias is read after From, so the fields attach to the node that From
                // created.
                query.Statement.From(Caption.InfoAreaId);
                query.Statement.Select(query.Statement.Root.Alias, OwnFieldIds(Caption.InfoAreaId));
                return query;
            }

            public IQueryCommand ExtendQuery(IQueryCommand query, string alias)
            {
                return ExtendQuery(query, alias, false);
            }

            /// <summary>
            /// Adds the caption's own fields to the output of the query's node with the alias (the root node when none is
            /// given, or when the alias names no node and the root may stand in).
            /// </summary>
            public IQueryCommand ExtendQuery(IQueryCommand query, string alias, bool useRootNodeIfNecessary)
            {
                if (query == null)
                {
                    throw new ArgumentNullException("query");
                }
                // A null alias always means the root; when a given alias is not found by TryAt,
                // the root stands in only if useRootNodeIfNecessary is true, otherwise node stays
                // null and the next check throws.
                IQueryNode node = alias == null ? query.Statement.Root : query.Statement.TryAt(alias) ?? (useRootNodeIfNecessary ? query.Statement.Root : null);
                if (node == null)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to extend the query! It has no node '{0}'.", alias));
                }
                query.Statement.Select(node.Alias, OwnFieldIds(node.InfoAreaId));
                // Saved for later Build calls on rows of this query; a builder reused for another
                // query keeps this alias until ExtendQuery runs again.
                _extendedAlias = node.Alias;
                return query;
            }

            private IEnumerable<IBusinessObject> Linked(IBusinessObjectLink link)
            {
                if (link == null)
                {
                    throw new ArgumentNullException("link");
                }
                // Searches the caption's info area, not the link's, for the records that the link
                // joins.
                IFindCommand find = _services.GetInfoAreaService(Caption.InfoAreaId).CreateCommand<IFindCommand>().LinkedTo(link);
                if (Query != null && Query.MaxRows > 0)
                {
                    find.LimitTo(Query.MaxRows);
                }
                return find.Execute();
            }

            /// <summary>
            /// The field's value: of the record, of the record linked to it (a field of another info area), or the
            /// record's reference text (a field without id).
            /// </summary>
            private string Value(IBusinessObject bo, TableCaptionField field)
            {
                if (field.FieldId < 0)
                {
                    // A negative id means the record's reference text, read by record id from the
                    // record's own info area.
                    return bo.InfoArea.ReadReferenceString(bo.RecordId);
                }
                // A field of another info area is read from the first record there that the
                // field's LinkId links to; when there is no such record, the value is empty
                // instead of an error.
                if (!string.IsNullOrEmpty(field.InfoAreaId) && field.InfoAreaId != bo.InfoArea.InfoAreaId)
                {
                    bo = _services.GetInfoAreaService(field.InfoAreaId).CreateCommand<IFindCommand>()
                        .LinkedTo(bo.Uid.AsLink(field.LinkId)).Select(field.FieldId).LimitTo(1).Execute().FirstOrDefault();
                    if (bo == null)
                    {
                        return string.Empty;
                    }
                }
                // A null from either source becomes empty, so Format and the alternates treat it
                // as an empty field.
                return (FieldValueFormatter != null ? FieldValueFormatter(bo, field.FieldId) : bo.Get(field.FieldId)) ?? string.Empty;
            }

            /// <summary>
            /// The format text (or the first special format whose fields are all empty) with "%n" replaced by the value
            /// of field n; without a format text the values joined by blanks.
            /// </summary>
            private static string Format(TableCaption caption, IList<TableCaptionField> fields, string[] values)
            {
                Func<int, string> valueOf = nr =>
                {
                    // Maps a field number to its index in fields; when no field has that number,
                    // IndexOf gets null and returns -1, so unknown numbers read as empty.
                    int index = fields.IndexOf(fields.FirstOrDefault(f => f.Index == nr));
                    return index < 0 ? string.Empty : values[index];
                };
                string format = caption.FormatText.GetText();
                // The first alternate whose listed fields are all empty replaces the format; an
                // alternate with an empty, non-null list always matches, because All is true for
                // no elements, and a null list never matches.
                foreach (TableCaptionAlternates alternate in caption.Alternates ?? new TableCaptionAlternates[0])
                {
                    if (alternate.EmptyFieldNrs != null && alternate.EmptyFieldNrs.All(nr => string.IsNullOrEmpty(valueOf(nr))))
                    {
                        format = alternate.FormatText.GetText();
                        break;
                    }
                }
                // Without a format text, the non-empty values are joined by single blanks; for
                // example, values ["A", "", "B"] give "A B".
                if (string.IsNullOrEmpty(format))
                {
                    return string.Join(" ", values.Where(v => !string.IsNullOrEmpty(v)));
                }
                // The highest numbers go first so that "%10" is replaced before "%1"; with fields
                // 1 and 10 in the other order, "%10" would become value 1 followed by "0".
                foreach (TableCaptionField field in fields.OrderByDescending(f => f.Index))
                {
                    string nr = field.Index.ToString(CultureInfo.InvariantCulture);
                    // Both "%n" and "{n}" take the same value, and placeholders whose numbers have
                    // no field stay as text.
                    format = format.Replace("%" + nr, valueOf(field.Index)).Replace("{" + nr + "}", valueOf(field.Index));
                }
                // Trim removes the blanks left where leading or trailing values were empty.
                return format.Trim();
            }
        }

        /// <summary>
        /// Holds the items in the order they were added, with a settable MoreRowsExist; the indexer
        /// throws for an index out of range, as List does.
        /// </summary>
        private sealed class TableCaptionResultCollection : ITableCaptionBuilderResultCollection
        {
            private readonly List<TableCaptionResultItem> _items = new List<TableCaptionResultItem>();

            public bool MoreRowsExist { get; set; }

            public int Count
            {
                get { return _items.Count; }
            }

            public TableCaptionResultItem this[int index]
            {
                get { return _items[index]; }
            }

            public void Add(TableCaptionResultItem item)
            {
                _items.Add(item);
            }

            public IEnumerator<TableCaptionResultItem> GetEnumerator()
            {
                return _items.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
