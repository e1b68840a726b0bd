/*
 * Builds the mobile search screens, filter queries, record selectors and result lists from
 * configuration units read through a service locator: search-and-list, header, field control,
 * filter, quick search and expand. Public methods that build forms, actions or headers first enter
 * an action scope that holds the options' link, so actions created inside can see it. A query is
 * built in three steps: ProcessOptions gathers the filters and fills in the info area,
 * BuildFilterStatementFromSearchControl turns the term into per-link filter nodes, and
 * AddFiltersToSearchStatement merges the filters into that statement. The nested
 * SearchResultBuilder runs that statement through the view service to produce a paged record list.
 * UidsRecordListBuilder renders a given list of record uids, grouped by info area. Several methods
 * write back into the options they receive (term, info area, link, parent link), so callers see
 * those changes after the call.
 */
namespace update.Mobile.Services {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using update.Configuration;
    using update.Configuration.Contracts;
    using update.Configuration.Extensions;
    using update.Crm.BusinessObjects;
    using update.Crm.Configuration;
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.Collections;
    using update.Crm.Contracts.Data;
    using update.Crm.Contracts.Filters;
    using update.Crm.Contracts.Links;
    using update.Crm.Contracts.Schema;
    using update.Crm.Contracts.Services;
    using update.Crm.Contracts.Views;
    using update.Crm.Core.Contracts;
    using update.Crm.Data;
    using update.Crm.Extensions;
    using update.Crm.Filters;
    using update.Crm.Links;
    using update.Lib.Collections;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Annotations;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Mobile.Configuration;
    using update.Mobile.Extensions;
    using update.Mobile.Lib;
    using update.Mobile.Models;
    using update.Mobile.Models.Fields;
    using update.Mobile.Models.Search;
    using update.Mobile.Services.Factories.Fields;
    using Header = update.Mobile.Models.Header;
    using Filter = update.Crm.Filters.Filter;
    using ExpandTools = update.Mobile.Lib.ExpandTools;

    /// <summary>
    /// Service provider for getting searches.
    /// </summary>
    [Export(typeof(ISearchService), Scope = "update/Session/CrmBase")]
    internal sealed class SearchService : ISearchService {
        /// <summary>
        /// Passed as the second header name to CreateHeaderOrEmpty in CreateTopHeader, next to the
        /// header name computed for the search.
        /// </summary>
        private const string DefaultSearchHeader = "Special:Search.Header";

        /// <summary>
        /// The only state of the service. Every unit factory, schema and header service is fetched
        /// from it on each property access, so methods that use one repeatedly copy it into a local
        /// first.
        /// </summary>
        private readonly IServiceLocator _services;

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchService"/> class for the specified services.
        /// </summary>
        /// <param name="services">Services to acquire services from.</param>
        public SearchService([NotNull] IServiceLocator services) {
            // The locator is required because every property and builder below resolves its
            // services through it.
            if (services == null) {
                throw new ArgumentNullException("services");
            }

            _services = services;
        }

        /// <summary>
        /// Resolved on every access. The nested builders reach the same locator through their
        /// reference to this service.
        /// </summary>
        private IUnitFactory UnitFactory {
            get { return _services.Get<IUnitFactory>(); }
        }

        private IDatabaseSchema DatabaseSchema {
            get { return _services.Get<IDatabaseSchema>(); }
        }

        private IHeaderService HeaderService {
            get { return _services.Get<IHeaderService>(); }
        }

        /// <summary>
        /// Create the specified search form <see cref="SearchOptions"/>.
        /// </summary>
        /// <param name="options">The options for the search.</param>
        /// <returns>A search.</returns>
        public Search CreateSearchForm(SearchOptions options) {
            // Computed once here to pick the ghost text. CreateSearchActions evaluates the same
            // condition again on its own.
            bool isGlobalSearch = options.IsGlobalSearch();

            // The scope stays current while the header and search actions are built, so anything
            // created inside can read the "link" and "uid" values. Disposing it at the end of the
            // using block also leaves the scope on the early return.
            using (CreateActionScope(options)) {
                var search = new Search(options) {
                    Term = options.Term,
                    Searches = CreateSearchActions(options),
                    GhostText = isGlobalSearch 
                        ? CreateGlobalSearchGhostText(options) 
                        : CreateSearchGhostText(options)
                };

                // When the popup header is configured, its "Search" item gets the arguments of the
                // action built from these options and is marked active, and the header text
                // becomes the title. Without the header, Title stays unset and TopHeader is null.
                Header header = HeaderService.CreateHeader("Special:Search.PopupHeader");
                if (header != null) {
                    ActionItem item = header.GetItemOrDefault("Search");

                    if (item != null) {
                        var action = options.ToAction();

                        // Copying the arguments makes the button re-run a search with the same
                        // options.
                        item.Action.Arguments.Set(action.Arguments);
                        item.Active = true;
                    }

                    search.Title = header.Text;
                }

                search.TopHeader = header;

                return search;
            }
        }

        /// <summary>
        /// Creates a search.
        /// </summary>
        /// <param name="options">The options for the search.</param>
        /// <returns>A search.</returns>
        public Search CreateSearch(SearchOptions options) {
            // The term is trimmed in place, so the caller's options and the global branch below
            // both see the trimmed value.
            if (options.Term != null) {
                options.Term = options.Term.Trim();
            }

            // Global searches take their own path. That path clears the link and enters its own
            // scope, so no scope is entered here for them.
            if (options.IsGlobalSearch()) {
                return CreateGlobalSearch(options);
            }

            using (CreateActionScope(options)) {
                // The shim is a copy with AddAction false. SearchResultBuilder then builds no
                // header action for this single result section.
                var searchShimOptions = new SearchOptions(options) { AddAction = false };

                var search = new Search(options) {
                    Term = options.Term,
                    FilterName = GetFilterFriendlyName(options),
                    TopHeader = CreateTopHeader(options, true),
                    ResultShims = new List<SearchOptions> { searchShimOptions }
                };

                // CreateTopHeader is marked NotNull and builds the header with
                // CreateHeaderOrEmpty, so Text is read here without a null check.
                search.Title = search.TopHeader.Text;

                return search;
            }
        }

        /// <summary>
        /// Creates a global search.
        /// </summary>
        /// <param name="options">The options for the search.</param>
        /// <returns>A search.</returns>
        public Search CreateGlobalSearch(SearchOptions options) {
            // The link is cleared on the caller's options before the scope is entered, so the
            // scope stores no link. AddAction is forced on, so every shim copied from these
            // options gets a "search" header action in its result.
            options.Link = null;
            options.AddAction = true;

            using (CreateActionScope(options)) {
                // One shim per quick-search info area. The list is empty when no quick search or
                // no usable info area is configured.
                IList<SearchOptions> resultShims = CreateGlobalSearchOptions(options);

                var search = new Search(options) {
                    TopHeader = CreateTopHeader(options, false),
                    Term = options.Term,
                    ResultShims = resultShims
                };

                search.Title = search.TopHeader.Text;

                return search;
            }
        }

        /// <summary>
        /// Creates the search actions.
        /// </summary>
        /// <param name="options">The search options.</param>
        /// <returns>The search actions.</returns>
        public SearchActions CreateSearchActions(SearchOptions options) {
            // The global case wins over the filter case. A non-empty filter produces reset and
            // back actions, and no filter produces the list of filters to choose from.
            bool isGlobalSearch = options.IsGlobalSearch();
            bool isBackAction = !string.IsNullOrEmpty(options.Filter);

            if (isGlobalSearch) {
                return CreateGlobalSearchActions();
            }

            return isBackAction 
                ? CreateSearchBackActions(options) 
                : CreateSearchFilterActions(options);
        }

        private SearchActions CreateGlobalSearchActions() {
            // The "$Search" menu is tried first, then "SMARTBOOK". Returns null rather than an
            // empty set when neither exists or the menu has no children.
            var menuItem = UnitFactory.GetMenuItem("$Search") ?? UnitFactory.GetMenuItem("SMARTBOOK");
            if (menuItem == null || menuItem.Children == null) {
                return null;
            }

            var searches = new SearchActions();

            searches.Title = Texts.For(_services).TXT_Search_core_0;

            // CreateSearchAction yields zero or one item per child, so children that are not
            // search actions drop out of the flattened list.
            searches.Items = menuItem.Children.SelectMany(CreateSearchAction).ToList();

            return searches;
        }

        private SearchActions CreateSearchFilterActions(SearchOptions options) {
            using (CreateActionScope(options)) {
                var searches = new SearchActions();

                // Name takes precedence over InfoAreaId. Without a unit, the returned actions have
                // no title and Items stays null.
                SearchAndList searchAndListUnit = UnitFactory.GetSearchAndList(options.Name ?? options.InfoAreaId);
                if (searchAndListUnit == null) {
                    return searches;
                }

                // The header group name, or else the info area id, is prefixed by
                // GetSearchHeaderName with "Search:" when it has no colon.
                update.Configuration.Contracts.Header headerUnit = GetHeaderUnit(searchAndListUnit.HeaderGroupName ?? searchAndListUnit.InfoAreaId);
                if (headerUnit == null) {
                    return searches;
                }

                // An empty header text falls back to a text resource. The check below then skips
                // the title only when that resource is empty too.
                string title = headerUnit.Text.GetText();
                if (string.IsNullOrEmpty(title)) {
                    title = Texts.For(_services).TXT_Search_core_2;
                }

                if (!string.IsNullOrEmpty(title)) {
                    // The info area label is the single format value of the title.
                    string infoAreaLabel = SchemaTools.GetInfoAreaLabel(_services, searchAndListUnit.InfoAreaId, true);

                    searches.Title = title;
                    searches.TitleFormatValues = new[] { infoAreaLabel };
                }

                searches.Items = new List<ActionItem>();

                // Each header info area becomes an item through the header service. Info areas for
                // which the service returns null are left out.
                if (!headerUnit.InfoAreas.IsNullOrEmpty()) {
                    IHeaderService headerService = HeaderService;

                    foreach (HeaderInfoArea infoArea in headerUnit.InfoAreas) {
                        ActionItem item = headerService.CreateItem(infoArea);

                        if (item != null) {
                            searches.Items.Add(item);
                        }
                    }
                }

                // The back action is added last and converts the options to a global search shown
                // in the popup target.
                var backAction = options.ToGlobalSearch().ToAction();
                backAction.Target = "_popup";

                searches.Items.Add(new ActionItem {
                    Text = Texts.For(_services).TXT_Search_core_8,
                    Image = "arrow-left",
                    Action = backAction
                });

                return searches;
            }
        }

        private SearchActions CreateSearchBackActions(SearchOptions options) {
            using (CreateActionScope(options)) {
                // Items is set before any lookup, so the early return below still carries an empty
                // list.
                var searches = new SearchActions {
                    Items = new List<ActionItem>()
                };

                // The text container is dynamic, so its TXT members are resolved at run time and
                // assigned to the string Title and Text.
                dynamic textContainer = Texts.For(_services);

                SearchAndList searchAndListUnit = UnitFactory.GetSearchAndList(options.Name ?? options.InfoAreaId);
                if (searchAndListUnit == null) {
                    return searches;
                }

                // The title gets two format values, the info area label and then the friendly
                // filter name.
                string filterName = GetFilterFriendlyName(options);
                string infoAreaText = SchemaTools.GetInfoAreaLabel(_services, searchAndListUnit.InfoAreaId, true);

                searches.Title = textContainer.TXT_Search_core_5;
                searches.TitleFormatValues = new[] { infoAreaText, filterName };

                // The reset action is a copy with no filter. Passing its options back to
                // CreateSearchActions therefore leads to the filter list built by
                // CreateSearchFilterActions.
                var resetAction = new SearchOptions(options) { Filter = null }.ToAction();
                resetAction.Target = "_popup";

                searches.Items.Add(new ActionItem {
                    Text = textContainer.TXT_Search_core_6,
                    Image = "remove",
                    Action = resetAction
                });

                // Same back-to-global action as in the filter list.
                var backAction = options.ToGlobalSearch().ToAction();
                backAction.Target = "_popup";

                searches.Items.Add(new ActionItem {
                    Text = textContainer.TXT_Search_core_7,
                    Image = "arrow-left",
                    Action = backAction
                });

                return searches;
            }
        }

        /// <summary>
        /// Creates the ghost text for the specified options.
        /// </summary>
        /// <param name="options">The search options.</param>
        /// <returns>The ghost text.</returns>
        public string CreateGhostText(SearchOptions options) {
            // Same global-or-not dispatch as in CreateSearchForm, exposed for selectors and other
            // callers.
            return options.IsGlobalSearch() 
                ? CreateGlobalSearchGhostText(options) 
                : CreateSearchGhostText(options);
        }

        /// <summary>
        /// Builds one "Label (field, field)" entry per quick-search info area and joins them with
        /// ", ". For example, an info area labelled Company with fields Name and City gives
        /// "Company (Name, City)". Returns an empty string when no quick search is configured.
        /// </summary>
        private string CreateGlobalSearchGhostText(SearchOptions options) {
            ICollection<QuickSearchInfoArea> infoAreas = GetQuickSearchFieldsByInfoArea(options);

            if (infoAreas == null || infoAreas.Count < 1) {
                return string.Empty;
            }

            var result = new List<string>();
            foreach (QuickSearchInfoArea info in infoAreas) {
                string tradLabel = SchemaTools.GetInfoAreaLabel(_services, info.Schema.InfoAreaId, false);
                string labelFormat = string.Format(CultureInfo.InvariantCulture, "{0} ({1})", tradLabel, info.Fields.Select(f => f.Label).Join(", "));

                result.Add(labelFormat);
            }

            return result.Join(", ");
        }

        /// <summary>
        /// Returns an empty string when no search-and-list unit exists, but null when the unit has
        /// no usable search field control, so callers see both values.
        /// </summary>
        private string CreateSearchGhostText(SearchOptions options) {
            SearchAndList searchAndListUnit = UnitFactory.GetSearchAndList(options.Name ?? options.InfoAreaId);
            if (searchAndListUnit == null) {
                return string.Empty;
            }

            FieldControl searchControl = UnitFactory.GetFieldControl(searchAndListUnit.FieldGroupName, FieldControlType.Search);
            if (searchControl == null || searchControl.Panels == null || searchControl.Panels.Length < 1) {
                return null;
            }

            // Only the first panel of the search control contributes labels.
            FieldPanel panel = searchControl.Panels[0];
            var labels = new List<string>();
            IDatabaseSchema schema = DatabaseSchema;

            foreach (FieldInfo fieldInfo in panel.Fields) {
                // Entries without an info area or with a negative field id are skipped.
                if (fieldInfo.InfoAreaId == null || fieldInfo.FieldId < 0) {
                    continue;
                }

                IFieldSchema fieldSchema = schema[fieldInfo.InfoAreaId][fieldInfo.FieldId];
                // File and sound fields are left out of the hint, and a label shared by several
                // fields is listed once.
                if (fieldSchema.DataType != FieldDataType.PhysicalFile
                    && fieldSchema.DataType != FieldDataType.SoundFile
                    && !labels.Contains(fieldSchema.Label)) {
                    labels.Add(fieldSchema.Label);
                }
            }

            return labels.Join(", ");
        }

        /// <summary>
        /// Creates a filter query.
        /// </summary>
        /// <param name="options">The search options for identifying the filter to search to.</param>
        /// <returns>A query command.</returns>
        /// <remarks>
        /// <para>The search options identify a filter and optionally an additional search term as a query string. The
        /// filter from the unit is combined with the search for optimal results.</para>
        /// </remarks>
        public IQueryCommand CreateFilterQuery(SearchOptions options) {
            // BuildFilterStatement can fill in options.InfoAreaId through ProcessOptions, so the
            // fallback below sees the resolved id and not only the caller's value.
            SearchAndList searchAndListUnit;
            IQueryStatement statement = BuildFilterStatement(options, out searchAndListUnit);

            QueryCommand queryCommand;

            if (statement != null) {
                queryCommand = new QueryCommand(statement);
            }
            else if (options.InfoAreaId != null) {
                // With neither a term filter nor any configured filter, a plain query over the
                // whole info area is used. Without an info area the result is null.
                var selectAllStatement = new QueryStatement();
                selectAllStatement.From(options.InfoAreaId);
                queryCommand = new QueryCommand(selectAllStatement);
            }
            else {
                return null;
            }

            // A valid link restricts the command to records related to that record.
            LinkRecordUid link = BuildLink(options);
            if (link != null) {
                queryCommand.Links = new List<IBusinessObjectLink> {link.AsLink()};
            }

            // MaxRows is copied as given. SearchResultBuilder, by contrast, replaces negative
            // values from configuration.
            queryCommand.MaxRows = options.MaxRows;

            return queryCommand;
        }

        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        private IQueryStatement BuildFilterStatement(SearchOptions options, out SearchAndList searchAndListUnit) {
            IList<QueryDefinition> filters;
            // ProcessOptions must run first. It fills the search-and-list unit and
            // options.InfoAreaId, which the search control lookup below needs.
            ProcessOptions(options, out searchAndListUnit, out filters);

            // return a combined filter of all known filters
            IQueryStatement statement = BuildFilterStatementFromSearchControl(options, searchAndListUnit);

            // The configured filters are applied on top of the term statement. When there is no
            // term statement, the first filter becomes the statement.
            return AddFiltersToSearchStatement(statement, filters);
        }

        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        private void ProcessOptions(SearchOptions options, out SearchAndList searchAndListUnit, out IList<QueryDefinition> filters) {
            // The first lookup uses only the explicit Name. The lookup by info area comes after
            // the info area has been resolved.
            searchAndListUnit = UnitFactory.GetSearchAndList(options.Name);
            filters = new List<QueryDefinition>();

            if (!string.IsNullOrWhiteSpace(options.Filter)) {
                QueryDefinition filter = UnitFactory.GetFilter(options.Filter);

                if (filter != null) {
                    filters.Add(filter);
                }
            }

            if (options.InfoAreaId == null) {
                // At this point filters can hold only the explicit filter, so the info area comes
                // from the unit first and from that filter's root node second.
                options.InfoAreaId = searchAndListUnit?.InfoAreaId ?? (filters.Count > 0 ? filters[0].RootNode.InfoAreaId : null);
            }

            // attempt to load a named search and list
            if (searchAndListUnit == null) {
                searchAndListUnit = UnitFactory.GetSearchAndList(options.InfoAreaId);
            }

            // insert search and list filter
            if (searchAndListUnit != null && searchAndListUnit.FilterName != null) {
                QueryDefinition filter = UnitFactory.GetFilter(searchAndListUnit.FilterName);

                if (filter != null) {
                    // The unit's own filter goes in at index 0, so it is applied before the
                    // explicit one. For example, unit filter A and option filter B give the order
                    // [A, B].
                    filters.Insert(0, filter);
                }
            }
        }

        /// <summary>
        /// Folds the filters into the statement one by one. With no filters the statement comes
        /// back unchanged, which may be null.
        /// </summary>
        private IQueryStatement AddFiltersToSearchStatement(IQueryStatement statement, IEnumerable<QueryDefinition> filters) {
            foreach (QueryDefinition filter in filters) {
                statement = ApplyFilter(statement, filter);
            }

            return statement;
        }

        private IQueryStatement ApplyFilter(IQueryStatement statement, QueryDefinition filter) {
            if (statement == null) {
                // Only when nothing has been built yet does a filter become a full statement of
                // its own. Every later filter is merged into its root node.
                return QueryDefinitionAdapter.ToQueryCommand(_services, filter).Statement;
            }

            statement.Root.ApplyFilter(_services, filter);

            return statement;
        }

        /// <summary>
        /// Returns null without a term, so a search without a term is filtered only by configured
        /// filters.
        /// </summary>
        private FieldControl BuildFieldControlFromSearchControl(SearchOptions options, SearchAndList searchAndListUnit) {
            if (string.IsNullOrEmpty(options.Term)) {
                return null;
            }

            if (!string.IsNullOrEmpty(options.Fields)) {
                // Explicit field names are resolved against options.InfoAreaId, which must be set
                // by this point. The global search shims set Fields to field ids joined with
                // commas.
                IInfoAreaSchema infoAreaSchema = DatabaseSchema[options.InfoAreaId];

                IEnumerable<FieldInfo> fieldInfos = options.Fields.Split(",")
                    .Select(fieldName => new FieldInfo { InfoAreaId = infoAreaSchema.InfoAreaId, FieldId = infoAreaSchema.ToFieldId(fieldName) });

                // The explicit fields form a one-panel control on that info area.
                var control = new FieldControl();
                control.InfoAreaId = infoAreaSchema.InfoAreaId;
                control.Panels = new[] {
                    new FieldPanel {Fields = fieldInfos.ToArray()}
                };

                return control;
            }

            // Otherwise the unit's field group is used, or the info area id as the control name.
            string searchFieldGroup = searchAndListUnit != null ? searchAndListUnit.FieldGroupName : null;

            // always get something
            return UnitFactory.GetFieldControl(searchFieldGroup ?? options.InfoAreaId, FieldControlType.Search);
        }

        /// <summary>
        /// Builds one comparison for one field and one word. It returns null for fields without an
        /// info area, for fixed-catalog fields, and for system-changed-date fields whose word is
        /// not a date.
        /// </summary>
        private IFilterNode BuildFieldFilterFieldInfoControl(FieldInfo fieldInfo, string term) {
            if (string.IsNullOrEmpty(fieldInfo.InfoAreaId)) {
                return null;
            }

            // The field's Function text picks the operator, so configured fields can compare with
            // operators other than equality.
            ComparisonOperator comparisonOperator = FunctionToComparisonOperator(fieldInfo.Function);
            IFieldSchema searchFieldSchema = DatabaseSchema[fieldInfo.InfoAreaId][fieldInfo.FieldId];

            if (searchFieldSchema.IsCatalog() && searchFieldSchema.IsFixedCatalog()) {
                // filter-keywords are not allowed to be searched for
                // see LER 99
                return null;
            }

            if (searchFieldSchema.DataType == FieldDataType.SystemChangedDate) {
                ITypeConverter typeConverter = _services.Get<ICrmBaseSession>().TypeConverter;
                var value = typeConverter.ToDate(term);

                // A DateTime.MinValue result from the converter is taken to mean the word could
                // not be read as a date.
                if (value == default(DateTime)) {
                    return null; //Treat as incomplete search
                }

                // Dates are rewritten in the converter's XmlLocal string form and get no
                // wildcards. All other words go through AddWildcards.
                term = typeConverter.ToString(value, TypeConverterDateStringType.XmlLocal);
            }
            else
                term = AddWildcards(term);
            // Only the field id is given. The info area comes from the query node the filter is
            // attached to.
            return Filter.Compare(Filter.Field(fieldInfo.FieldId), comparisonOperator, Filter.Value(term));
        }

        /// <summary>
        /// Matches the whole term against any of the fields.
        /// </summary>
        private IFilterNode BuildSearchFilterFromFieldInfos(SearchOptions options, IEnumerable<FieldInfo> fieldInfos) {
            return Filter.Or(fieldInfos.Select(c => BuildFieldFilterFieldInfoControl(c, options.Term)));
        }

        /// <summary>
        /// Matches one word against any of the fields. This is used once per space-separated word.
        /// </summary>
        private IFilterNode BuildSearchFilterFromFieldInfos(string searchKey, IEnumerable<FieldInfo> fieldInfos) {
            return Filter.Or(fieldInfos.Select(c => BuildFieldFilterFieldInfoControl(c, searchKey)));
        }

        /// <summary>
        /// Groups the search fields by info area and link id. Fields of the control's own info area
        /// with link id -1 are moved to link 0, so for a control on FI the fields FI/-1 and FI/0
        /// share the key (FI, 0), while KP/-1 keeps its own key.
        /// </summary>
        private static IDictionary<InfoAreaAndLinkId, IList<FieldInfo>> BuildFieldInfosByLink(FieldControl searchControl) {
            var fieldInfosByLink = new Dictionary<InfoAreaAndLinkId, IList<FieldInfo>>();

            foreach (FieldInfo fieldInfo in searchControl.GetFieldInfos()) {
                int linkId = fieldInfo.InfoAreaId == searchControl.InfoAreaId && fieldInfo.LinkId == -1 ? 0 : fieldInfo.LinkId;
                var key = new InfoAreaAndLinkId(fieldInfo.InfoAreaId, linkId);

                IList<FieldInfo> fieldInfos;
                if (!fieldInfosByLink.TryGetValue(key, out fieldInfos)) {
                    fieldInfos = new List<FieldInfo>();
                    fieldInfosByLink.Add(key, fieldInfos);
                }

                fieldInfos.Add(fieldInfo);
            }

            return fieldInfosByLink;
        }

        /// <summary>
        /// Builds the query from the search control. Each space-separated word adds one filter per
        /// field group, and the number of fields in the group decides whether those word filters
        /// are combined with AND or OR.
        /// </summary>
        private IQueryStatement BuildFilterStatementFromSearchControl(SearchOptions options, SearchAndList searchAndListUnit) {
            var searchControl = BuildFieldControlFromSearchControl(options, searchAndListUnit);

            if (searchControl == null) {
                // no search control could be build, nothing to search
                return null;
            }

            string sourceInfoAreaId = searchControl.InfoAreaId;

            IDictionary<InfoAreaAndLinkId, IList<FieldInfo>> fieldInfosByLink = BuildFieldInfosByLink(searchControl);

            var queryStatement = new QueryStatement();
            IQueryNode node = queryStatement.From(sourceInfoAreaId);

            IList<FieldInfo> rootFieldInfos;
            // A single group that is the root info area at link 0 is filtered directly on the root
            // node, with no join.
            if (fieldInfosByLink.Count == 1 && fieldInfosByLink.TryGetValue(new InfoAreaAndLinkId(sourceInfoAreaId, 0), out rootFieldInfos)) {
                // Splitting on single spaces turns consecutive spaces into empty words, and
                // AddWildcards returns those unchanged.
                string[] terms = options.Term.Split(' ');

                foreach (string term in terms) {
                    // With several fields, every word must match at least one field: "john smith"
                    // on Name and City gives (Name or City matches *john*) and (Name or City
                    // matches *smith*). With one field, any matching word is enough.
                    if (fieldInfosByLink.First().Value.Count() > 1)
                        node.AndWhere(BuildSearchFilterFromFieldInfos(term, rootFieldInfos));
                    else
                        node.OrWhere(BuildSearchFilterFromFieldInfos(term, rootFieldInfos));
                }
            }

            else {
                // Every other layout joins each group, including the root one, as a parent link of
                // the source info area.
                foreach (var fieldInfosInfoArea in fieldInfosByLink) {
                    // create a filter for the current info area
                    IQueryNode linkedNode = node.Join(QueryLinkType.ToParent, fieldInfosInfoArea.Key.InfoAreaId);

                    // set the link id
                    linkedNode.LinkId = fieldInfosInfoArea.Key.LinkId;

                    // The same AND/OR rule per word applies inside each joined group.
                    string[] terms = options.Term.Split(' ');

                    foreach (string term in terms) {
                        if (fieldInfosInfoArea.Value.Count() > 1)
                            linkedNode.AndWhere(BuildSearchFilterFromFieldInfos(term, fieldInfosInfoArea.Value));
                        else
                            linkedNode.OrWhere(BuildSearchFilterFromFieldInfos(term, fieldInfosInfoArea.Value));
                    }

                }
            }

            return queryStatement;
        }

        /// <summary>
        /// Prefers the record related to options.Link under the ParentLink name. That record is
        /// used when it is valid and differs from the link, and it is wrapped with the link's
        /// LinkId. Otherwise the valid link itself is used, and otherwise null.
        /// </summary>
        private LinkRecordUid BuildLink(SearchOptions options) {
            // Stays this empty uid unless a valid link and a parent link name are both given.
            RecordUid parentLink = new RecordUid();
            if (options.Link != null && options.Link.IsValid && !string.IsNullOrEmpty(options.ParentLink)) {
                // The name of the linked record comes from the ParentLink info area formatted with
                // ParentLinkId. CreateSelectorResult sets both values when no matching link is
                // found.
                parentLink = _services.GetInfoAreaService(options.Link.InfoAreaId).GetLinkedRecord(options.Link, options.ParentLink.FormatLinkName(options.ParentLinkId));
            }

            if (parentLink.IsValid && parentLink != (RecordUid)options.Link) {
                int linkId = options.Link != null ? options.Link.LinkId : -1;

                var augmentedLink = new LinkRecordUid(parentLink, linkId);
                if (augmentedLink.IsValid) {
                    return augmentedLink;
                }
            }

            if (options.Link != null && options.Link.IsValid) {
                return options.Link;
            }

            return null;
        }

        /// <summary>
        /// Creates a record Selector to select the datasource of the controllfield.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>RecordSelector.</returns>
        public RecordSelector CreateSelector(RecordSelectorOptions options) {
            // An empty "Select" header text is replaced by the label of the info area found
            // through GetInfoAreaId: the options' id, then the unit's, then the filter's root.
            Header headerModel = HeaderService.CreateHeader("Select");
            if (headerModel != null && string.IsNullOrEmpty(headerModel.Text)) {
                 headerModel.Text = SchemaTools.GetInfoAreaLabel(_services, GetInfoAreaId(options), true);
            }

            // The search options for this record selection dialog
            var searchOptions = new RecordSelectorOptions(options) { Term = null };

            return new RecordSelector(options) {
                TopHeader = headerModel,
                SearchAction = searchOptions.ToAction(),
                GhostText = CreateGhostText(options)
            };
        }

        /// <summary>
        /// Creates a search selection for the specified options.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>A selection.</returns>
        public SearchSelectorResult CreateSelection(RecordSelectorSelectOptions options) {
            // A selection needs a valid record uid. Both a missing uid and an invalid uid raise
            // ArgumentException.
            if (!options.Uid.HasValue)
                throw new ArgumentException("Failed to create selection! No uid has been specified.");

            RecordUid uid = options.Uid.Value;

            if (!uid.IsValid)
                throw new ArgumentException("Failed to create selection! Invalid record uid.");

            // Without a list control that has at least one panel, there is no selection and null
            // is returned.
            FieldControl listControlUnit = GetListFieldControl(options, uid);
            if (listControlUnit == null) {
                return null;
            }

            var fields = new Dictionary<string, object>();

            // Cleared names are set to null first, so a name that is also read from the record
            // ends up with the value read.
            SetClearValues(options.ClearValues, fields);
            Dictionary<string, ExpandViewItem> aliases = ReadReferencedRecords(listControlUnit);
            // The keys are TargetPrefix followed by each field's Function text.
            SetValues(options.TargetPrefix ?? string.Empty, aliases, uid, fields);

            // The uid here is used by the UI currently
            return new SearchSelectorResult {
                Key = new LinkRecordUid(uid) { LinkId = options.TargetLinkId },
                Fields = fields
            };
        }

        /// <summary>
        /// Requires a "Root" alias. Its business object gets the selected uid, so the linked
        /// objects of the other aliases are resolved from that record.
        /// </summary>
        private void SetValues(string prefix, Dictionary<string, ExpandViewItem> aliases, RecordUid uid, IDictionary<string, object> values) {
            ExpandViewItem view = aliases["Root"];
            view.BusinessObject.Uid = uid;

            foreach (ExpandViewItem item in aliases.Values) {
                IBusinessObject bo;

                if (item.Alias == "Root") {
                    // The root record is read with a fresh query limited to the alias's field ids.
                    bo = _services.From(uid).Select(item.Fields.Select(f => f.FieldId)).Execute();
                }
                else {
                    // The other aliases are reached as linked objects named by info area and link
                    // id, and only their listed fields are read.
                    bo = view.BusinessObject.GetLinkedBusinessObject(item.InfoAreaId.FormatLinkName(item.LinkId));

                    if (bo != null) {
                        bo.Read(item.Fields.Select(f => f.FieldId));
                    }
                }

                // A missing linked record writes null for each of its fields, so the target fields
                // are cleared and not left stale.
                if (bo == null) {
                    foreach (FieldInfo field in item.Fields) {
                        values[prefix + field.Function] = null;
                    }
                }
                else {
                    var context = new FieldFactoryContext(_services);

                    foreach (FieldInfo field in item.Fields) {
                        FieldDescriptor descriptor = FieldsFactory.CreateDescriptor(bo, field.FieldId);
                        var value = FieldsFactory.CreateEditorValue(context, descriptor);

                        // For catalog values the raw descriptor value is stored instead of the
                        // catalog uid produced by the editor value.
                        values[prefix + field.Function] = (value is CatalogValueUid) ? descriptor.Value : value;
                    }
                }
            }
        }

        /// <summary>
        /// A null list clears nothing. Each name is set to null and overwrites any earlier value.
        /// </summary>
        private static void SetClearValues(IEnumerable<string> clearValues, IDictionary<string, object> values) {
            if (clearValues == null) {
                return;
            }

            foreach (string name in clearValues) {
                values[name] = null;
            }
        }

        /// <summary>
        /// Groups the first panel's fields by alias, in order of first appearance. Info area and
        /// link id are taken from the first field seen for each alias.
        /// </summary>
        private Dictionary<string, ExpandViewItem> ReadReferencedRecords(FieldControl listControl) {
            FieldPanel panel = listControl.Panels[0];
            var collection = new Dictionary<string, ExpandViewItem>();

            foreach (FieldInfo fieldInfo in panel.Fields) {
                // Placeholder entries without an info area or with a negative field id do not
                // start an alias.
                if (fieldInfo.InfoAreaId == null || fieldInfo.FieldId < 0) {
                    continue;
                }

                string alias = fieldInfo.Alias;

                if (collection.ContainsKey(alias)) {
                    continue;
                }

                // Only fields with a Function are kept, since that text is the key of the written
                // value. Fields without one are never copied into the selection.
                var fields = panel.Fields.Where(f => f.Alias == alias && !string.IsNullOrEmpty(f.Function)).ToList();

                collection[fieldInfo.Alias] = new ExpandViewItem {
                    Alias = fieldInfo.Alias,
                    Fields = fields,
                    LinkId = fieldInfo.LinkId,
                    InfoAreaId = fieldInfo.InfoAreaId,
                    BusinessObject = new BusinessObject(_services, fieldInfo.InfoAreaId) { CatalogValueEncoding = Crm.Contracts.CatalogValueEncoding.Value }
                };
            }

            return collection;
        }

        private FieldControl GetListFieldControl(RecordSelectorSelectOptions options, RecordUid uid) {
            // The options' name, or else the uid's info area, is tried as a search-and-list name.
            // When such a unit exists, its field group names the list control.
            string controlName = options.Name ?? uid.InfoAreaId;

            SearchAndList searchAndListUnit = UnitFactory.GetSearchAndList(controlName);
            if (searchAndListUnit != null) {
                controlName = searchAndListUnit.FieldGroupName;
            }

            FieldControl listControlUnit = UnitFactory.GetFieldControl(controlName, FieldControlType.List);
            if (listControlUnit == null || listControlUnit.Panels == null || listControlUnit.Panels.Length < 1) {
                return null;
            }

            return listControlUnit;
        }

        /// <summary>
        /// Creates a selector result for the specified options.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>A search selector result.</returns>
        public SearchResult CreateSelectorResult(RecordSelectorOptions options) {
            // Terms without wildcards are wrapped on both sides, so "Smi" becomes "*Smi*". The
            // change is written back to the options.
            if (!Expressions.ContainsWildcards(options.Term)) {
                options.Term = "*" + options.Term + "*";
            }

            LinkRecordUid link = null;
            if (options.Links != null) {
                // currently, only the first extensible link is used
                link = options.Links.FirstOrDefault(
                    l => l.IsValid && l.InfoAreaId == options.LinkInfoAreaId && LinkIds.AreEqual(l.LinkId, options.LinkId));
            }

            // When no link matches, a given LinkInfoAreaId makes BuildLink look up the related
            // record of that info area. Without one, the link is cleared so the results are not
            // restricted.
            if (link == null) {
                // search link infoarea when no link can be determined
                if (!string.IsNullOrEmpty(options.LinkInfoAreaId)) {
                    // search the specified linked record
                    options.ParentLink = options.LinkInfoAreaId;
                    options.ParentLinkId = options.LinkId;
                }
                else {
                    options.Link = null;
                }
            }
            else {
                // A matching link replaces whatever link the options held.
                options.Link = link;
            }

            // The selector's results select through "recordselector/select", and
            // "recordselector/more" replaces the builder's default "search/more".
            var build = new SearchResultBuilder(this, options) {
                // target search to the selected action
                SelectAction = new RecordSelectorSelectOptions(options).ToAction("recordselector/select"),

                // target more search to the selector to ensure maxRows increase functionality
                MoreAction = options.ToAction("recordselector/more")
            };

            return build.Execute();
        }

        /// <summary>
        /// Creates a search result for the specified options.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>The search result.</returns>
        public SearchResult CreateResult(SearchOptions options) {
            // Uses the builder's defaults: MoreAction "search/more", and a select action taken
            // from the search-and-list unit.
            var build = new SearchResultBuilder(this, options);

            return build.Execute();
        }

        /// <summary>
        /// Creates a search result for the specified uids.
        /// </summary>
        /// <param name="uids">The record uids.</param>
        /// <param name="resultOptionsByInfoAreaId">The optional result options for specific info areas.</param>
        /// <returns>The search result.</returns>
        public SearchResult CreateResult(IList<RecordUid> uids, IDictionary<string, SearchResultOptions> resultOptionsByInfoAreaId = null) {
            // Only Records is filled. Header, header action and info area stay unset.
            var build = new UidsRecordListBuilder(this, uids, resultOptionsByInfoAreaId);

            var result = new SearchResult {
                Records = build.Execute()
            };

            return result;
        }

        /// <summary>
        /// Create search options based on a header info area.
        /// </summary>
        /// <param name="infoArea">The header info area.</param>
        /// <returns>The search options.</returns>
        public SearchOptions CreateSearchOptions(update.Configuration.Contracts.HeaderInfoArea infoArea) {
            // Execute is set to 1 and the name and filter come from the header info area.
            var options = new SearchOptions {
                Execute = 1,
                InfoAreaId = infoArea.InfoAreaId,
                Name = infoArea.SearchAndListName,
                Filter = infoArea.FilterName
            };

            // pass-over link argument
            IActionScope actionScope = ActionScope.Current;
            // When called while a scope entered by CreateActionScope is current, the link stored
            // there is carried into the new options.
            if (actionScope != null) {
                LinkRecordUid link;

                if (actionScope.TryGet("link", out link)) {
                    options.Link = link;
                }
            }

            return options;
        }

        /// <summary>
        /// Collects the quick-search fields grouped by info area, in order of first appearance.
        /// Returns null when no quick search with entries exists for options.Name.
        /// </summary>
        private ICollection<QuickSearchInfoArea> GetQuickSearchFieldsByInfoArea(SearchOptions options) {
            QuickSearch quickSearch = UnitFactory.GetQuickSearch(options.Name);
            if (quickSearch == null || quickSearch.Entries == null) {
                return null;
            }

            IDatabaseSchema schema = DatabaseSchema;
            var result = new OrderPreservingDictionary<string, QuickSearchInfoArea>();

            foreach (QuickSearchEntry entry in quickSearch.Entries) {
                QuickSearchInfoArea info;
                if (!result.TryGetValue(entry.InfoAreaId, out info)) {
                    IInfoAreaSchema infoSchema = schema[entry.InfoAreaId];

                    // traverse only if info area rights are set
                    if ((infoSchema.Rights & InfoAreaRights.Traverse) == 0) {
                        continue;
                    }

                    info = new QuickSearchInfoArea { Schema = infoSchema };

                    result.Add(entry.InfoAreaId, info);
                }

                IFieldSchema field = info.Schema[entry.FieldId];

                // File and sound fields are left out. An info area whose fields are all left out
                // still appears, with an empty field list.
                if (field.DataType != FieldDataType.PhysicalFile && field.DataType != FieldDataType.SoundFile) {
                    info.Fields.Add(info.Schema[entry.FieldId]);
                }
            }

            return result.Values;
        }

        /// <summary>
        /// Makes one copy of the options per quick-search info area, with Fields set to its field
        /// ids as invariant text. For example, fields 2 and 5 give "2,5".
        /// </summary>
        private IList<SearchOptions> CreateGlobalSearchOptions(SearchOptions options) {
            var result = new List<SearchOptions>();

            ICollection<QuickSearchInfoArea> fieldsByInfoArea = GetQuickSearchFieldsByInfoArea(options);

            if (fieldsByInfoArea == null || fieldsByInfoArea.Count < 1) {
                return result;
            }

            foreach (QuickSearchInfoArea info in fieldsByInfoArea) {
                result.Add(new SearchOptions(options) {
                    InfoAreaId = info.Schema.InfoAreaId,
                    Fields = info.Fields.Select(f => f.FieldId.ToString(CultureInfo.InvariantCulture)).Join(",")
                });
            }

            return result;
        }

        /// <summary>
        /// Resolves the header name from the unit's header group or from the info area id, and
        /// builds the header with CreateHeaderOrEmpty, so the result is not null.
        /// </summary>
        [NotNull]
        private Header CreateTopHeader(SearchOptions options, bool includeLinkInHeader = false) {
            SearchAndList searchAndListUnit = UnitFactory.GetSearchAndList(options.Name ?? options.InfoAreaId);
            string headerId = GetSearchHeaderName(searchAndListUnit != null ? searchAndListUnit.HeaderGroupName : options.InfoAreaId);
            IHeaderService headerService = HeaderService;
            Header header = headerService.CreateHeaderOrEmpty(headerId, DefaultSearchHeader);

            // Items is created when missing so the search button can be inserted.
            if (header.Items == null) {
                header.Items = new List<ActionItem>();
            }

            // A configured "Search" button is pinned in first place and carries these options'
            // arguments with Execute 0.
            ActionItem searchAction = headerService.CreateItemFromButton("Search");
            if (searchAction != null) {
                searchAction.Action.Arguments.Set(options.ToAction().Arguments);
                searchAction.Action.Arguments.Set("Execute", 0);
                searchAction.Pinned = true;
                header.Items.Insert(0, searchAction);
            }

            // Only CreateSearch asks for the link. A record caption with non-empty text then
            // replaces the header's text and action.
            if (includeLinkInHeader) {
                ActionItem actionItem = CreateActionForLink(options);

                if (actionItem != null && actionItem.Action != null && !string.IsNullOrWhiteSpace(actionItem.Text)) {
                    header.Text = actionItem.Text;
                    header.Action = actionItem.Action;
                }
            }

            return header;
        }

        /// <summary>
        /// Returns null without a valid link. When no caption builder exists for the link's info
        /// area, the item has no text, and CreateTopHeader skips it.
        /// </summary>
        private ActionItem CreateActionForLink(SearchOptions options) {
            if (options.Link == null || !options.Link.IsValid) {
                return null;
            }

            var header = new ActionItem();
            ITableCaptionBuilder builder = _services.Get<ITableCaptionService>().TryCreateBuilder(options.Link.InfoAreaId);

            if (builder != null) {
                // The caption from the unit factory replaces the builder's own caption before the
                // record text is built.
                builder.TableCaption = _services.Get<IUnitFactory>().GetTableCaption(builder.TableCaption);

                var uid = (RecordUid)options.Link;
                TableCaptionResultItem item = builder.Build(uid);
                header.Text = item.Text;
                header.Action = _services.GetDefaultSelectAction(uid);
            }

            return header;
        }

        [CanBeNull]
        private UrlAction CreateDefaultSelectAction(SearchAndList unit) {
            return unit.DefaultAction.ToUrlAction()
                   ?? (LoadAction(unit.DefaultActionMenuName) ?? _services.GetDefaultSelectAction(unit.InfoAreaId));
        }

        [CanBeNull]
        private UrlAction LoadAction(string menuAction) {
            MenuItem item = UnitFactory.GetMenuItem(menuAction);
            return item != null && item.Action != null
                ? item.Action.ToUrlAction()
                : null;
        }

        [CanBeNull]
        private update.Configuration.Contracts.Header GetHeaderUnit(string headerName) {
            return UnitFactory.GetHeader(GetSearchHeaderName(headerName));
        }

        [CanBeNull]
        private static string GetSearchHeaderName(string headerName) {
            if (string.IsNullOrEmpty(headerName)) {
                return null;
            }

            if (headerName.IndexOf(":", StringComparison.Ordinal) < 0) {
                headerName = "Search:" + headerName;
            }

            return headerName;
        }

        /// <summary>
        /// Returns an empty string without a filter. Otherwise it tries the matching header info
        /// area, then the filter's label, and finally the raw filter name.
        /// </summary>
        private string GetFilterFriendlyName(SearchOptions options) {
            if (string.IsNullOrWhiteSpace(options.Filter)) {
                return string.Empty;
            }

            var filterName = options.Filter;

            SearchAndList searchAndListUnit = UnitFactory.GetSearchAndList(options.Name ?? options.InfoAreaId);
            if (searchAndListUnit == null) {
                return filterName;
            }

            update.Configuration.Contracts.Header headerUnit = GetHeaderUnit(searchAndListUnit.HeaderGroupName ?? searchAndListUnit.InfoAreaId);
            if (headerUnit == null) {
                return filterName;
            }

            if (headerUnit.InfoAreas != null) {
                // A header info area whose FilterName equals the option's filter supplies the
                // friendly name through the header service.
                HeaderInfoArea infoArea = headerUnit.InfoAreas.FirstOrDefault(i => i.FilterName == options.Filter);

                if (infoArea != null) {
                    return HeaderService.GetFilterFriendlyName(infoArea);
                }
            }

            QueryDefinition filter = UnitFactory.GetFilter(options.Filter);

            var result = filter != null && filter.Label != null ? filter.Label.GetText() : null;
            if (!string.IsNullOrWhiteSpace(result)) {
                return result;
            }

            return filterName;
        }

        /// <summary>
        /// Tries the options' info area, then the named unit's, then the filter's root node, and
        /// returns null when none is found.
        /// </summary>
        private string GetInfoAreaId(SearchOptions options) {
            if (options.InfoAreaId != null) {
                return options.InfoAreaId;
            }

            if (options.Name != null) {
                SearchAndList searchAndListUnit = UnitFactory.GetSearchAndList(options.Name);

                if (searchAndListUnit != null) {
                    return searchAndListUnit.InfoAreaId;
                }
            }

            if (options.Filter != null) {
                QueryDefinition filter = UnitFactory.GetFilter(options.Filter);
                if (filter != null && filter.RootNode != null) {
                    return filter.RootNode.InfoAreaId;
                }
            }

            return null;
        }

        private static bool IsSearch(MenuItem menuItem) {
            return menuItem != null && menuItem.Action != null && menuItem.Action.IsSearch();
        }

        /// <summary>
        /// Always enters a new scope, which the caller must dispose to leave it. A link is stored
        /// under both "link" and "uid".
        /// </summary>
        private static IDisposable CreateActionScope(SearchOptions options) {
            IActionScope actionScope = ActionScope.Enter();

            if (options.Link != null) {
                actionScope.Set("link", options.Link);
                actionScope.Set("uid", options.Link);
            }

            return actionScope;
        }

        /// <summary>
        /// An iterator that yields no item for entries that are not search actions or have no URL
        /// action, and one item otherwise.
        /// </summary>
        private static IEnumerable<ActionItem> CreateSearchAction(MenuItem entry) {
            if (!IsSearch(entry)) {
                yield break;
            }

            UrlAction action = entry.Action.ToUrlAction();
            if (action == null) {
                yield break;
            }

            // Global search entries open in the parent target.
            action.Target = "_parent";

            var item = new ActionItem {
                Action = action,
                Text = entry.Label.GetText()
            };

            // Set after the item is built, on the same action object, so the item's action also
            // runs the search at once.
            action.Arguments.Set("Execute", 1);

            yield return item;
        }

        /// <summary>
        /// Maps the field's Function text to an operator. Null, empty and "=" mean equality, and
        /// any text not listed returns the enum's default value.
        /// </summary>
        private static ComparisonOperator FunctionToComparisonOperator(string function) {
            if (string.IsNullOrEmpty(function) || string.Equals(function, "=", StringComparison.Ordinal)) {
                return ComparisonOperator.Equal;
            }

            if (string.Equals(function, ">=", StringComparison.Ordinal)) {
                return ComparisonOperator.GreaterThanOrEqual;
            }

            if (string.Equals(function, ">", StringComparison.Ordinal)) {
                return ComparisonOperator.GreaterThan;
            }

            if (string.Equals(function, "<", StringComparison.Ordinal)) {
                return ComparisonOperator.LessThan;
            }

            if (string.Equals(function, "<=", StringComparison.Ordinal)) {
                return ComparisonOperator.LessThanOrEqual;
            }

            if (string.Equals(function, "<>", StringComparison.Ordinal)) {
                return ComparisonOperator.NotEqual;
            }

            if (string.Equals(function, "][", StringComparison.Ordinal)) {
                return ComparisonOperator.NotContains;
            }

            if (string.Equals(function, "[]", StringComparison.Ordinal)) {
                return ComparisonOperator.Contains;
            }

            return default(ComparisonOperator);
        }

        /// <summary>
        /// Terms that are empty or already contain wildcards are returned unchanged. Without a
        /// configuration session, both sides get a wildcard.
        /// </summary>
        private string AddWildcards(string term) {
            if (string.IsNullOrEmpty(term) || Expressions.ContainsWildcards(term)) {
                return term;
            }

            var configurationSession = _services.TryGet<IConfigurationSession>();
            if (configurationSession == null) {
                return "*" + term + "*";
            }

            IWebConfigurationValueService configuration = configurationSession.Configuration;
            // Compared in lower case. For "smi": "none" gives "smi", "start" gives "*smi", "end"
            // gives "smi*", and "both" or any other value gives "*smi*".
            string wildcardPosition = configuration.GetWebConfigValue("GlobalSearch.AddWildCardAt", "both").ToLower();

            switch (wildcardPosition) {
                case "none":
                    return term;
                case "start":
                    return "*" + term;
                case "end":
                    return term + "*";
                default:
                    return "*" + term + "*";
            }
        }

        /// <summary>
        /// Holds one quick-search info area's schema and its searchable fields. The list is created
        /// in the constructor and only filled afterwards.
        /// </summary>
        private class QuickSearchInfoArea {
            public QuickSearchInfoArea() {
                Fields = new List<IFieldSchema>();
            }

            public IInfoAreaSchema Schema { get; set; }

            public IList<IFieldSchema> Fields { get; private set; }
        }

        /// <summary>
        /// Builds one paged result for one set of options. Execute fills the unit, the style
        /// builder and the select-action cache that the helper methods below read afterwards.
        /// </summary>
        private class SearchResultBuilder : ICommand<SearchResult> {
            /// <summary>
            /// Used when the options ask for a negative row count and configuration gives no value.
            /// </summary>
            private const int DefaultMaxRows = 5;
            private const bool KeepLinefeeds = true;
            private readonly SearchService _searchService;
            private readonly SearchOptions _options;

            private IBusinessObjectStyleBuilder _styleBuilder;
            private SearchAndList _searchAndListUnit;
            private UrlAction _defaultSelectAction;


            public SearchResultBuilder(SearchService searchService, SearchOptions options) {
                _searchService = searchService;
                _options = options;
                // This default can be replaced through the property, as CreateSelectorResult does.
                MoreAction = _options.ToAction("search/more");
            }

            public UrlAction SelectAction { get; set; }

            public UrlAction MoreAction { get; set; }

            public SearchResult Execute() {
                // Must run before the info area check, because ProcessOptions may fill InfoAreaId
                // from the unit or a filter.
                IQueryStatement statement = _searchService.BuildFilterStatement(_options, out _searchAndListUnit);

                if (string.IsNullOrEmpty(_options.InfoAreaId)) {
                    throw new InvalidOperationException("Failed to build search results! No Infoarea id was specified");
                }

                // The expand unit decides the record style, and its condition fields are requested
                // as extra list fields so the style can be computed from each row.
                Expand expandUnit = Services.Get<IUnitFactory>().GetExpand(_options.InfoAreaId);
                _styleBuilder = ExpandTools.CreateStyleBuilder(Services, expandUnit);

                // The label in the options wins, then the header text, then the info area label.
                Header topHeader = _searchService.CreateTopHeader(_options);

                if (!string.IsNullOrEmpty(_options.Label)) {
                    topHeader.Text = _options.Label;
                }
                else if (string.IsNullOrEmpty(topHeader.Text)) {
                    topHeader.Text = SchemaTools.GetInfoAreaLabel(Services, _options.InfoAreaId, true);
                }

                // The statement is prepared before it is turned into the filter text of the view.
                if (statement != null && !statement.IsPrepared) {
                    statement.Prepare(Services);
                }

                var viewOptions = new BuildListViewOptions {
                    InfoAreaId = _options.InfoAreaId,
                    SkipRows = _options.SkipRows,
                    MaxRows = BuildMaxRows(_options.MaxRows),
                    FieldGroupName = _options.FieldGroupName ?? (_searchAndListUnit != null ? _searchAndListUnit.FieldGroupName : null),
                    FilterStatement = statement != null ? statement.ToString() : null,
                    AdditionalFields = BuildAdditionalFields(expandUnit).ToArrayOrNull(),
                    Link = _searchService.BuildLink(_options),
                    SortFields = GetSortFields(_options.SortFields),
                    FixedFilterName = _options.Filter
                };

                ListView view = BuildListView(viewOptions);

                var result = new SearchResult {
                    Header = topHeader,
                    HeaderAction = _options.AddAction 
                        ? _options.ToAction("search") 
                        : null,
                    InfoAreaId = _options.InfoAreaId,
                    Records = BuildRecordList(view)
                };

                return result;
            }

            /// <summary>
            /// Parses "alias,fieldId,order" entries separated by ";". For example,
            /// "Root,3,asc;Root,7,desc" gives field 3 ascending and field 7 descending. Entries
            /// with fewer than three parts are dropped, any order other than ASC means descending,
            /// and a non-numeric id throws.
            /// </summary>
            private static ListSortField[] GetSortFields(string fieldsToSort) {
                if (string.IsNullOrEmpty(fieldsToSort)) {
                    return null;
                }

                var sortFields = fieldsToSort.Split(';');
                var result = new List<ListSortField>();

                foreach (var sortField in sortFields.Select(sortField => sortField.Split(',')).Where(f => f.Length > 2)) {
                    result.Add(new ListSortField {
                        Alias = sortField[0],
                        FieldId = Int32.Parse(sortField[1]),
                        SortOrder = sortField[2].ToUpper(CultureInfo.CurrentCulture) == "ASC" ? SortOrder.Ascending : SortOrder.Descending
                    });
                }

                return result.ToArray();
            }

            private ListView BuildListView(BuildListViewOptions builderOptions) {
                var viewService = Services.Get<IViewService>();
                // The list view command does the querying and paging, using the options built in
                // Execute.
                IBuildListViewCommand command = viewService.CreateCommand<IBuildListViewCommand>();

                command.Options = builderOptions;
                ListView view = command.Execute();

                return view;
            }

            private RecordList BuildRecordList(ListView view) {
                var result = new RecordList {
                    Items = BuildRecordListItems(view).ToList(),
                    SelectAction = BuildSelectAction(view),
                    MoreAction = view.MoreRowsExist ? BuildMoreAction(view.ResultSet) : null
                };

                return result;
            }

            /// <summary>
            /// Row element 0 is the root business object. It supplies the uid, the style and,
            /// without a field control, the reference text.
            /// </summary>
            private IEnumerable<RecordListItem> BuildRecordListItems(
                ListView view) {
                IQueryResultSet result = view.ResultSet;
                ITextSpanFactory<IResultSetRow> spanBuilder = null;

                if (view.FieldControl != null) {
                    spanBuilder = TextSpans.CreateFactoryForResultSet(Services, view.FieldControl, result);
                }

                foreach (IResultSetRow row in result.Rows) {
                    IBusinessObject bo = row[0];

                    IList<ITextSpan> spans = null;

                    if (spanBuilder != null) {
                        spans = spanBuilder.Build(row).Deflate(KeepLinefeeds).ToListOrNull();
                    }

                    // Text comes from the spans when they exist. When a field control exists but
                    // gives no span list, the text is empty.
                    string text = spans != null
                        ? spans.AsString()
                        : view.FieldControl != null
                            ? string.Empty
                            : bo.ReadReferenceString();

                    yield return new RecordListItem {
                        Uid = bo.Uid,
                        Style = GetStyle(bo),
                        TextSpans = spans,
                        Text = text
                    };
                }
            }

            /// <summary>
            /// Copies the template so that MoreAction stays unchanged, and advances skipRows by the
            /// rows returned: skipRows 5 with 5 rows gives 10.
            /// </summary>
            private UrlAction BuildMoreAction(IResultSet resultSet) {
                if (MoreAction == null) {
                    return null;
                }

                var moreAction = new UrlAction(MoreAction);
                int skipRows = moreAction.Arguments.GetValueOrDefault("skipRows", 0);
                moreAction.Arguments.Set("skipRows", skipRows + resultSet.Rows.Count);

                return moreAction;
            }

            /// <summary>
            /// An explicit SelectAction wins. Otherwise the unit's default action is built once and
            /// cached.
            /// </summary>
            private UrlAction BuildSelectAction(ListView view) {
                if (SelectAction != null) {
                    return SelectAction;
                }

                if (_defaultSelectAction == null && _searchAndListUnit != null) {
                    _defaultSelectAction = _searchService.CreateDefaultSelectAction(_searchAndListUnit);
                }

                // When the query has links, the first link's uid is added once as the "link"
                // argument. Because the action is cached, the check keeps it from being added
                // twice.
                if (_defaultSelectAction != null && (view?.Query?.Links?.Count() ?? 0) > 0) {
                    if (!_defaultSelectAction.Arguments.ToList().Exists(a => a.Name == "link")) {
                        _defaultSelectAction.Arguments.Add(new UrlActionArgument("link", view.Query.Links[0].Uid.ToString()));
                    }
                }

                return _defaultSelectAction;
            }

            /// <summary>
            /// Zero and positive counts are used as given. Negative counts read
            /// "Search.MaxResultsMobile" from the configuration, with 5 as the default.
            /// </summary>
            private int BuildMaxRows(int maxRows) {
                if (maxRows >= 0) {
                    return maxRows;
                }

                IWebConfigurationValueService serviceProvider = Services.Get<IConfigurationSession>().Configuration;

                return serviceProvider.GetWebConfigValue("Search.MaxResultsMobile", DefaultMaxRows);
            }

            private string GetStyle(IBusinessObject bo) {
                return _styleBuilder.Execute(bo);
            }

            /// <summary>
            /// Returns null without expand conditions, so AdditionalFields becomes null.
            /// </summary>
            private static IEnumerable<string> BuildAdditionalFields(Expand expandUnit) {
                if (expandUnit == null || expandUnit.Conditions == null) {
                    return null;
                }

                return expandUnit.Conditions.Select(condition => condition.FieldId.ToString(CultureInfo.InvariantCulture));
            }

            private IServiceLocator Services {
                get { return _searchService._services; }
            }
        }

        /// <summary>
        /// Renders record list items for given uids, keeping their order and skipping invalid ones.
        /// Configuration is resolved once per info area.
        /// </summary>
        private class UidsRecordListBuilder : ICommand<RecordList> {
            private const bool KeepLinefeeds = true;
            private const bool MoveEmptyHeadFieldFormats = false;
            private readonly SearchService _searchService;
            private readonly IList<RecordUid> _uids;
            private readonly IDictionary<string, SearchResultOptions> _options;

            public UidsRecordListBuilder(SearchService searchService, IList<RecordUid> uids, IDictionary<string, SearchResultOptions> options = null) {
                _searchService = searchService;
                _uids = uids;
                _options = options;
            }

            public RecordList Execute() {
                var result = new RecordList {
                    SelectAction = BuildSelectAction(),
                    Items = CreateItems().ToList()
                };

                return result;
            }

            private UrlAction BuildSelectAction() {
                // Every item list selects through the "SHOWRECORD" menu action, or gets none when
                // that menu is missing.
                return _searchService.LoadAction("SHOWRECORD");
            }

            [NotNull]
            private IEnumerable<RecordListItem> CreateItems() {
                // The per-info-area cache ignores case, so "fi" and "FI" share one InfoArea.
                var infoAreas = new Dictionary<string, InfoArea>(StringComparer.OrdinalIgnoreCase);

                foreach (RecordUid uid in _uids.Where(uid => uid.IsValid)) {
                    InfoArea info;

                    if (!infoAreas.TryGetValue(uid.InfoAreaId, out info)) {
                        // Result options are looked up by the uid's info area id exactly as given.
                        SearchResultOptions options = _options != null && _options.ContainsKey(uid.InfoAreaId) ? _options[uid.InfoAreaId] : null;
                        info = new InfoArea(_searchService._services, uid.InfoAreaId, options);
                        infoAreas.Add(uid.InfoAreaId, info);
                    }

                    RecordListItem item = info.Execute(uid);
                    if (item != null) {
                        yield return item;
                    }
                }
            }

            /// <summary>
            /// Caches, for one info area, the list field control, the expand unit, the style
            /// builder and the span flags used to render each uid.
            /// </summary>
            private class InfoArea {
                private readonly IServiceLocator _services;
                private readonly Expand _expandUnit;
                private readonly FieldControl _fieldControl;
                private readonly IBusinessObjectStyleBuilder _styleBuilder;
                private readonly bool _keepLinefeeds;
                private readonly bool _keepFirstStyle;

                public InfoArea([NotNull] IServiceLocator services, [NotNull] string infoAreaId, SearchResultOptions options) {
                    if (services == null) {
                        throw new ArgumentNullException("services");
                    }

                    if (infoAreaId == null) {
                        throw new ArgumentNullException("infoAreaId");
                    }

                    _services = services;

                    IUnitFactory unitFactory = services.Get<IUnitFactory>();

                    _fieldControl = GetFieldControl(unitFactory, infoAreaId, options);
                    _expandUnit = GetExpand(unitFactory, infoAreaId, options);
                    _styleBuilder = ExpandTools.CreateStyleBuilder(_services, _expandUnit);

                    // Without an option, line feeds are kept and the first style is not kept.
                    bool? keepLinefeeds = options != null ? options.KeepLinefeeds : null;
                    _keepLinefeeds = keepLinefeeds.HasValue ? keepLinefeeds.GetValueOrDefault() : KeepLinefeeds;

                    bool? keepFirstStyle = options != null ? options.KeepFirstStyle : null;
                    _keepFirstStyle = keepFirstStyle.HasValue ? keepFirstStyle.GetValueOrDefault() : false;
                }

                public RecordListItem Execute(RecordUid uid) {
                    // Reads the required fields for the uid into business objects keyed by alias.
                    // The style comes from the "Root" entry.
                    Dictionary<string, IBusinessObject> bos = RequiredFields()
                        .ReadRequiredFields(new BusinessObject(_services, uid));

                    IList<ITextSpan> spans = GetSpans(bos).ToListOrNull();

                    return new RecordListItem {
                        Uid = uid,
                        Style = GetStyle(bos["Root"]),
                        TextSpans = spans,
                        Text = GetText(spans, uid)
                    };
                }

                /// <summary>
                /// Returns the field control's fields, followed by the expand condition fields as
                /// "Root" fields, so that the style builder can evaluate them.
                /// </summary>
                private IEnumerable<FieldInfo> RequiredFields() {
                    if (_fieldControl != null) {
                        IEnumerable<FieldInfo> fieldInfos = _fieldControl.GetFieldInfos();

                        foreach (FieldInfo fieldInfo in fieldInfos) {
                            yield return fieldInfo;
                        }
                    }

                    if (_expandUnit != null && _expandUnit.Conditions != null) {
                        foreach (int fieldId in _expandUnit.Conditions.Select(c => c.FieldId)) {
                            yield return new FieldInfo {
                                Alias = "Root",
                                InfoAreaId = _expandUnit.InfoAreaId,
                                FieldId = fieldId
                            };
                        }
                    }
                }

                private IEnumerable<ITextSpan> GetSpans([NotNull] IReadOnlyDictionary<string, IBusinessObject> bos) {
                    if (_fieldControl == null) {
                        return null;
                    }

                    // Aliases not read from the record resolve to null business objects during
                    // span creation.
                    return _fieldControl.CreateListSpans(f => {
                        IBusinessObject bo;
                        bos.TryGetValue(f.Alias, out bo);
                        return bo;
                    }).Deflate(_keepLinefeeds, _keepFirstStyle);
                }

                /// <summary>
                /// Without spans, the text falls back to the record's reference string from its
                /// info area service.
                /// </summary>
                private string GetText(IEnumerable<ITextSpan> spans, RecordUid uid) {
                    if (spans != null) {
                        return spans.AsString();
                    }

                    return _services.GetInfoAreaService(uid.InfoAreaId).ReadReferenceString(uid);
                }

                private string GetStyle(IBusinessObject bo) {
                    return _styleBuilder.Execute(bo);
                }

                /// <summary>
                /// Tries the options' field group, then the field group of the unit named in the
                /// options or by the info area, then the info area id, always as a List control.
                /// </summary>
                private static FieldControl GetFieldControl(IUnitFactory unitFactory, [NotNull] string infoAreaId, SearchResultOptions options) {
                    SearchAndList searchAndListUnit = null;
                    FieldControl fieldControlUnit = null;

                    if (options != null) {
                        searchAndListUnit = unitFactory.GetSearchAndList(options.SearchAndListName);
                    }

                    if (searchAndListUnit == null) {
                        searchAndListUnit = unitFactory.GetSearchAndList(infoAreaId);
                    }

                    if (options != null) {
                        fieldControlUnit = unitFactory.GetFieldControl(options.FieldGroupName, FieldControlType.List);
                    }

                    if (fieldControlUnit == null && searchAndListUnit != null) {
                        fieldControlUnit = unitFactory.GetFieldControl(searchAndListUnit.FieldGroupName, FieldControlType.List);
                    }

                    if (fieldControlUnit == null) {
                        fieldControlUnit = unitFactory.GetFieldControl(infoAreaId, FieldControlType.List);
                    }

                    return fieldControlUnit;
                }

                /// <summary>
                /// Tries the options' expand name, then the info area id.
                /// </summary>
                private static Expand GetExpand(IUnitFactory unitFactory, [NotNull] string infoAreaId, SearchResultOptions options) {
                    Expand expandUnit = null;

                    if (options != null) {
                        expandUnit = unitFactory.GetExpand(options.ExpandName);
                    }

                    if (expandUnit == null) {
                        expandUnit = unitFactory.GetExpand(infoAreaId);
                    }

                    return expandUnit;
                }
            }
        }
    }
}
