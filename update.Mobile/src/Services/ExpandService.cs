/*
 * Builds the mobile expand model for a record in read, edit and new modes, and saves posted field
 * values back to the record. The Create methods all go through Model, which checks the uid and
 * hands a fresh ExpandBuilder its flags. ExpandBuilder.Execute checks info area rights, loads the
 * expand view and applies default values. Inside an ActionScope it then builds the header, quick
 * actions, overview and panels. Editable fields are named "fields[Alias/FieldId]", and SaveCommand
 * parses those names back with FieldKey, fills a new business object and writes it inside a
 * transaction, running record savers before and after the write. GetExpandUnit, GetActionAfterSave
 * and GetDeleteQuestion resolve configuration, post-save navigation and the delete prompt for the
 * same kind of record.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Mobile.Configuration;
using update.Mobile.Extensions;
using update.Mobile.Lib;
using update.Mobile.Models;
using update.Lib.Extensions;
using update.Mobile.Models.Expand;
using update.Mobile.Models.Fields;
using update.Mobile.Models.Search;
using update.Mobile.Models.Tiles;
using update.Mobile.Services.Factories.Fields;
using update.Mobile.Services.RecordSavers;
using update.Configuration.Exceptions;
using update.Configuration.Extensions;
using update.Crm.BusinessObjects;
using update.Crm.Configuration;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Views;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Crm.Schema;
using Action = update.Configuration.Contracts.Action;

namespace update.Mobile.Services
{
    using Configuration = update.Configuration;
    using Expand = update.Mobile.Models.Expand;
    using Tiles = update.Mobile.Models.Tiles;
    using Meetings = update.Mobile.Models.Meetings;

    /// <summary>
    /// Stateless apart from the service locator: every call creates its own ExpandBuilder or
    /// SaveCommand, so nothing built for one record carries over to the next call.
    /// </summary>
    [update.Lib.Contracts.Export(typeof(IExpandService), Scope = "update/Session/CrmBase")]
    /// <summary>
    /// Builds expand view models.
    /// </summary>
    class ExpandService : IExpandService
    {
        /// <summary>
        /// Source of every collaborator used here, including configuration, unit factory, header
        /// service and schema; it is also handed on to each builder and save command.
        /// </summary>
        private readonly IServiceLocator _services;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExpandService"/> class.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <exception cref="ArgumentNullException"><paramref name="services"/> is <c>null</c>.</exception>
        public ExpandService([NotNull] IServiceLocator services)
        {
            // Failing here keeps a null locator from surfacing later as a NullReferenceException
            // deep inside a builder.
            if (services == null) throw new ArgumentNullException("services");

            _services = services;
        }

        /// <summary>
        /// Creates the specified options.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>An expand view model.</returns>
        public Expand.Expand Create(ExpandOptions options)
        {
            // Sets includeOverviewOrDetails, so the builder shows the overview when it has tiles
            // and falls back to details otherwise.
            return Model(options, ExpandMode.Read, includeOverviewOrDetails: true);
        }

        /// <summary>
        /// Creates expand view model with details.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>An expand view model.</returns>
        public Expand.Expand CreateDetails(ExpandOptions options)
        {
            // Read mode with details only; Model leaves the overview out, and
            // BuildInsightBoardPanel also returns null for this combination.
            return Model(options, ExpandMode.Read, includeDetails: true);
        }

        /// <summary>
        /// Creates expand view model with overview.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>An expand view model.</returns>
        public Expand.Expand CreateOverview(ExpandOptions options)
        {
            // Read mode with the overview only; no detail panels are built.
            return Model(options, ExpandMode.Read, includeOverview: true);
        }

        /// <summary>
        /// Creates an expand view model for editing.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>An expand view model.</returns>
        public Expand.Expand CreateEdit(ExpandOptions options)
        {
            // Edit mode makes Model force IncludeDetails on, so editable panels are always
            // produced. The uid must be valid, because only New mode skips that check.
            return Model(options, ExpandMode.Edit);
        }

        /// <summary>
        /// Creates an expand view model for new entries.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>An expand view model.</returns>
        public Expand.Expand CreateNew(ExpandOptions options)
        {
            // New mode is the only mode where a missing uid is allowed; ExpandBuilder.Execute then
            // derives the info area from the expand configuration named in options.
            return Model(options, ExpandMode.New);
        }

        /// <summary>
        /// Creates a header.
        /// </summary>
        /// <param name="options">The options.</param>
        public Header CreateHeader(ExpandOptions options)
        {
            // Builds a complete read-mode model with no overview or details and keeps only its top
            // header. Quick actions are turned off because the caller never sees them.
            return Model(options, ExpandMode.Read, includeQuickActions: false).TopHeader;
        }

        /// <summary>
        /// Shared entry point for the public Create methods: validates the input, then configures
        /// and runs one ExpandBuilder.
        /// </summary>
        private Expand.Expand Model(ExpandOptions options, ExpandMode mode, bool includeDetails = false, bool includeOverview = false, bool includeOverviewOrDetails = false, bool includeQuickActions = true)
        {
            // Checked before the mode test so that a null options object gives an
            // ArgumentNullException rather than a failure on options.Uid.
            if (options == null) throw new ArgumentNullException("options");
            // Read and Edit need an existing record; a missing or invalid uid stops the call
            // before any view is loaded.
            if (mode != ExpandMode.New)
            {
                if (!options.Uid.HasValue || !options.Uid.Value.IsValid) throw new InvalidOperationException("Failed to view record! Invalid Uid!");
            }

            // IncludeDetails is forced on for New and Edit whatever the caller passed.
            // IncludeEmptyFields is the inverse of the "View.HideEmptyFields" web config value,
            // which defaults to false, so empty fields are shown unless that setting is turned on.
            return new ExpandBuilder(_services, options)
            {
                Mode = mode,
                IncludeDetails = includeDetails || mode == ExpandMode.New || mode == ExpandMode.Edit,
                IncludeOverview = includeOverview,
                IncludeOverviewOrDetails = includeOverviewOrDetails,
                IncludeEmptyFields = !_services.Get<Configuration.Contracts.IConfigurationSession>().Configuration.GetWebConfigValue("View.HideEmptyFields", false),
                IncludeQuickActions = includeQuickActions
            }.Execute();
        }

        /// <summary>
        /// Gets the expand unit.
        /// </summary>
        /// <param name="uid">The record uid.</param>
        public Configuration.Contracts.Expand GetExpandUnit(RecordUid uid)
        {
            // A missing configuration unit gives a null result instead of an exception; any other
            // exception passes through to the caller.
            try
            {
                // The returned list is changed in place by the loop below, so it must be a mutable
                // list.
                IList<string> unitNames = UnitTools.GetUnitNames(_services, uid, null);
                // Puts a ".small" variant in front of each name. Trace with ["A","B"]: at i=0,
                // "A.small" is inserted, giving ["A.small","A","B"]; at i=2, "B.small" is inserted
                // before "B", giving ["A.small","A","B.small","B"]; at i=4 the loop ends. The step
                // of 2 skips past each original name that the insert pushed forward.
                for (var i = 0; i < unitNames.Count; i += 2)
                    unitNames.Insert(i, unitNames[i] + ".small");

                // The candidate order matters: each ".small" unit comes before its plain
                // counterpart in the list passed on.
                return Crm.Configuration.ExpandTools.TryGetExpandConfiguration(_services, uid, unitNames);
            }
            catch (ConfigurationUnitNotFoundException)
            {
                // ConfigurationUnitNotFoundException from either call above ends up here.
                return null;
            }
        }

        /// <summary>
        /// Creates a <see cref="ICommand{TResult}"/> that when executed will save the record.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>A save command.</returns>
        public ICommand<ExpandSaveResult> CreateSaveCommand(ExpandSave options)
        {
            // The command does nothing until Execute is called; SaveCommand.Execute does the
            // validation, transaction and write.
            return new SaveCommand(_services, options);
        }

        /// <summary>
        /// Gets the action to load after a save.
        /// </summary>
        /// <param name="options">The options.</param>
        public UrlAction GetActionAfterSave(ExpandOptions options)
        {
            // Read before the scope is entered; it is the configured action text that is parsed
            // below.
            string actionAfterSave = options.ActionAfterSave;

            // The scope holds uid, link and link2 while the action is resolved; disposing it at
            // the end of the using block removes those values again.
            using (IActionScope scope = ActionScope.Enter())
            {
                Action result = null;
                IUnitFactory unitFactory = _services.Get<IUnitFactory>();

                // Uid, Link and Link2 are set before any action is resolved, so placeholders in
                // the action can refer to them.
                scope.Set("uid", options.Uid);
                scope.Set("link", options.Link);
                scope.Set("link2", options.Link2);

                // An explicit action is used only when text is present; a null or empty value
                // falls through to the info area default action below.
                if (!String.IsNullOrEmpty(actionAfterSave))
                {
                    // Parses the action text into an Action whose Arguments can be rewritten in
                    // place.
                    result = unitFactory.GetArgumentAction(actionAfterSave);

                    // Placeholder values come from the stored record, so substitution needs a
                    // valid uid; for an invalid uid the arguments stay as written.
                    if (options.Uid.HasValue && options.Uid.Value.IsValid)
                    {
                        if (result?.Arguments != null)
                        {
                            // A BusinessObject created from the uid supplies the values used to
                            // fill placeholders in the arguments.
                            IPlaceholderValueProvider foundTableCaptionTextProvider = new BusinessObjectPlaceholderValueProvider(new BusinessObject(options.Uid.Value));

                            // process all action arguments which include a placeholder
                            foreach (Configuration.Contracts.ActionArgument arg in result.Arguments.Where(x => !(String.IsNullOrWhiteSpace(x.Value) || !x.Value.StartsWith("{") || !x.Value.EndsWith("}"))))
                            {
                                // Only arguments whose whole value is wrapped in braces reach this
                                // line: "{Name}" is replaced, while "Name" or "{Name" stays
                                // unchanged.
                                arg.Value = HeaderService.GetArgumentPlaceholderValue(arg.Value, foundTableCaptionTextProvider);
                            }
                        }
                    }
                }

                // Runs when no action text was given or it did not resolve. With an invalid or
                // missing uid, result stays null here.
                if (result == null && options.Uid.HasValue && options.Uid.Value.IsValid)
                    result = unitFactory.GetDefaultAction(options.Uid.Value.InfoAreaId);

                // Converts the chosen Action, configured or default, into the UrlAction returned
                // to the client.
                return result.ToUrlAction();
            }
        }

        /// <summary>
        /// Gets the delete question.
        /// </summary>
        /// <param name="options">The options.</param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public QuestionModel GetDeleteQuestion(DeleteOptions options)
        {
            // A template "Select" header supplies styling and items; a missing template stops the
            // delete prompt with an exception.
            Header topHeader = _services.Get<IHeaderService>().CreateHeader("Select");
            if (topHeader == null)
                throw new ApplicationException("Internal error, could not create Top Header");

            // Builds a full read-mode model only to read its header. This needs a valid uid in
            // options, because Model rejects invalid ones.
            Header info = CreateHeader(new ExpandOptions { Uid = options.Uid });

            // Get table caption text for header
            topHeader.Text = info.PageHeader != null ? info.PageHeader.Text : topHeader.Text;

            // Used to look up the localized question and answer texts by id.
            Configuration.Contracts.IConfiguration configuration = _services.Get<Configuration.Contracts.IConfigurationSession>().Configuration;

            // Two answers: the first posts the delete options to "expand/delete", the second
            // closes the dialog without changing anything.
            var model = new QuestionModel
            {
                TopHeader = topHeader,
                Question = Configuration.Lib.TextTools.GetString(configuration, "TXT_smartbook:basic_139"),
                Answers = new[]
                {
                    new QuestionItem
                    {
                        // Carries the DeleteOptions into the action URL so the delete endpoint
                        // gets the same record identity.
                        Action = options.ToAction("expand/delete"),
                        Image = "warning-sign",
                        Text = Configuration.Lib.TextTools.GetString(configuration, "TXT_smartbook:basic_85"),
                        Style = "u8-record-delete-question-delete-answer"
                    },
                    new QuestionItem
                    {
                        Action = new UrlAction("action://close"),
                        Image = "remove",
                        Text = Configuration.Lib.TextTools.GetString(configuration, "TXT_smartbook:basic_25"),
                        Style = "u8-record-delete-question-cancel-answer"
                    }
                }
            };

            return model;
        }

        /// <summary>
        /// Gets the header unit names used to retrieve the header.
        /// </summary>
        /// <param name="mode">The expand mode.</param>
        /// <param name="headerName">The actual name of the header or <c>null</c>.</param>
        [NotNull]
        private static IEnumerable<string> GetHeaderUnitNames(ExpandMode mode, [CanBeNull] string headerName)
        {
            // When headerName is specified, first attempt to locate a header with that name.
            // When not found we will default to names matching the mode.
            if (String.IsNullOrEmpty(headerName)) yield break;

            // A name that already holds a colon is taken to carry its own group prefix and is
            // yielded alone. With headerName "FI": New gives "New:FI" then "Special:New"; Edit
            // gives "Edit:FI", "Special:Edit", then "Expand:FI"; Read gives "Expand:FI".
            if (headerName.IndexOf(":", StringComparison.Ordinal) >= 0)
            {
                // When Group name prefix is specified, use as is!
                yield return headerName;
            }
            else if (mode == ExpandMode.New)
            {
                // The specific name comes first so a header configured for this name wins over the
                // general special header.
                yield return "New:" + headerName;
                yield return "Special:New";
            }
            else if (mode == ExpandMode.Edit)
            {
                // Edit mode falls back to the read header ("Expand:" prefix) as its last
                // candidate, after the special edit header.
                yield return "Edit:" + headerName;
                yield return "Special:Edit";
                yield return "Expand:" + headerName;
            }
            else
            {
                // Read mode has only one candidate; if no such unit exists, the header service
                // gets nothing else to try.
                yield return "Expand:" + headerName;
            }
        }

        #region Nested Classes

        /// <summary>
        /// Holds the parts of a posted field key in "alias/fieldId" form. Format builds it,
        /// BuildFieldPanelForEdit embeds it in field value names, and
        /// SaveCommand.BuildBusinessObject parses it back.
        /// </summary>
        private class FieldKey
        {
            private FieldKey(string alias, int fieldId)
            {
                Alias = alias;
                FieldId = fieldId;
            }

            public string Alias { get; private set; }
            public int FieldId { get; private set; }

            /// <summary>
            /// Format("Root", 5) gives "Root/5". A null alias gives "/5", because String.Concat
            /// treats null as empty.
            /// </summary>
            public static string Format(string alias, int fieldId)
            {
                return String.Concat(alias, "/", fieldId);
            }

            /// <summary>
            /// Parse("Root/5") gives Alias "Root" and FieldId 5; "/5" gives a null alias because
            /// the empty first segment is mapped to null; "5" with no slash gives a null alias and
            /// FieldId 5.
            /// </summary>
            public static FieldKey Parse(string aliasAndFieldId)
            {
                // A null key returns null instead of throwing; callers that read Alias next must
                // handle that.
                if (aliasAndFieldId == null) return null;
                // Only the first two segments are used, and any further "/" parts are ignored.
                string[] segments = aliasAndFieldId.Split("/");
                string alias = segments[0];
                // Int32.Parse throws FormatException when the id part is not an integer, so a
                // malformed posted key aborts the save.
                return segments.Length != 1 ?
                    new FieldKey(String.IsNullOrEmpty(alias) ? null : alias, Int32.Parse(segments[1])) :
                    new FieldKey(null, Int32.Parse(alias));
            }
        }

        /// <summary>
        /// ExpandService builder implementation.
        /// </summary>
        private class ExpandBuilder : ICommand<Expand.Expand>, IFieldFactoryContext
        {
            /// <summary>
            /// The same locator as the outer service, also exposed through
            /// IFieldFactoryContext.Services to the field factory extension methods.
            /// </summary>
            private readonly IServiceLocator _services;
            /// <summary>
            /// Held by reference and changed during Execute (Uid and Name), so the caller's options
            /// object sees those changes.
            /// </summary>
            private readonly ExpandOptions _options;

            /// <summary>
            /// The right a mode needs on the info area. Edit is mapped to RightWhen, which is also
            /// the flag IsFieldReadOnly checks for edit mode.
            /// </summary>
            private static readonly IDictionary<ExpandMode, RightsFlags> _modeRights = new Dictionary<ExpandMode, RightsFlags>
            {
                { ExpandMode.Read, RightsFlags.RightRead },
                { ExpandMode.Edit, RightsFlags.RightWhen },
                { ExpandMode.New, RightsFlags.RightCreate }
            };

            /// <summary>
            /// Maps the missing right to the text id of its error message. RightNone is used when
            /// the info area grants no rights at all.
            /// </summary>
            private static readonly IDictionary<RightsFlags, string> _rightErrorTextIds = new Dictionary<RightsFlags, string>
            {
                { RightsFlags.RightNone, "TXT_error_texts_0" },
                { RightsFlags.RightRead, "TXT_error_texts_1" },
                { RightsFlags.RightWhen, "TXT_error_texts_2" },
                { RightsFlags.RightCreate, "TXT_error_texts_3" }
            };

            /// <summary>
            /// Loaded once in Execute and read by almost every builder method; nothing here works
            /// before Execute has set it.
            /// </summary>
            private ExpandView _expandView;
            /// <summary>
            /// The "Root" item's business object; default values and record templates are written
            /// into it before any field is built.
            /// </summary>
            private IBusinessObject _businessObject;
            /// <summary>
            /// The header configuration unit picked in Execute. BuildHeader and
            /// BuildRelatedResultShims both read it, so it must be set before either runs.
            /// </summary>
            private Configuration.Contracts.Header _headerUnit;
            /// <summary>
            /// Style or color from the expand configuration's view manager object, shared by the
            /// model, page header and quick actions.
            /// </summary>
            private string _style;

            public ExpandBuilder(IServiceLocator services, ExpandOptions options)
            {
                _services = services;
                _options = options;
            }

            /// <summary>
            /// When true, the overview is built first and details only when it has no tiles; the
            /// separate IncludeOverview and IncludeDetails flags are then ignored.
            /// </summary>
            public bool IncludeOverviewOrDetails { get; set; }
            public bool IncludeDetails { get; set; }
            public ExpandMode Mode { get; set; }
            public bool IncludeOverview { get; set; }
            /// <summary>
            /// Read by BuildFieldPanel and BuildCombinedField to keep fields whose value is empty.
            /// </summary>
            public bool IncludeEmptyFields { get; set; }
            public bool IncludeQuickActions { get; set; }

            /// <summary>
            /// Runs once per builder; it fills the _expandView, _businessObject, _style and
            /// _headerUnit fields that every Build method relies on, so those methods must not run
            /// before it.
            /// </summary>
            public Expand.Expand Execute()
            {
                // In New mode there may be no uid, and RecordUid.Invalid then stands for "no
                // record yet".
                RecordUid uid = _options.Uid.HasValue ? _options.Uid.Value : RecordUid.Invalid;
                // A blank Name means the expand unit is looked up by the record's info area id.
                string unitName = String.IsNullOrWhiteSpace(_options.Name) ? uid.InfoAreaId : _options.Name;

                // unitName can still be null when neither a name nor a uid info area exists; the
                // expand unit is then null and the next block throws.
                Configuration.Contracts.Expand expand = unitName != null ? _services.Get<IUnitFactory>().GetExpand(unitName) : null;
                // Happens in New mode without a uid: the info area comes from the expand
                // configuration, and without one the call fails.
                if (uid.InfoAreaId == null)
                {
                    if (expand == null)
                        throw new InvalidOperationException(String.Format("Failed to build expand view! Expand configuration with name {0} not found.", _options.Name));

                    // A uid with the configured info area and an invalid record id; the rest of
                    // the method and the view command work with this placeholder record.
                    uid = RecordUid.From(expand.InfoAreaId, RecordId.Invalid);
                    // Written back so that later option copies (for example the edit action in
                    // BuildHeader) and the caller keep the derived info area.
                    _options.Uid = uid;
                }

                // Guards the case where the expand configuration itself has no info area id.
                if (uid.InfoAreaId == null)
                    throw new InvalidOperationException("Failed to build expand view! Failed to determine infoarea id.");

                // When no info area service is found, the rights check is skipped and building
                // continues.
                IInfoAreaService infoAreaService = _services.GetInfoAreaService(uid.InfoAreaId);
                if (infoAreaService != null)
                {
                    RightsFlags? requestedRight = null;
                    // An info area with no rights at all is rejected in every mode, with the
                    // RightNone message.
                    if (infoAreaService.Schema.Rights == RightsFlags.RightNone)
                    {
                        requestedRight = RightsFlags.RightNone;
                    }
                    else
                    {
                        // Every mode needs all bits of its right. For example, Edit on an info
                        // area whose rights include RightRead but not RightWhen fails with the
                        // text id mapped to RightWhen.
                        RightsFlags modeRight = _modeRights[Mode];
                        // The masked comparison means a composite right passes only if all of its
                        // bits are present.
                        if ((infoAreaService.Schema.Rights & modeRight) != modeRight) requestedRight = modeRight;
                    }

                    // The error text is a format string filled with the info area name.
                    if (requestedRight != null)
                        throw new InvalidOperationException(string.Format((string)Configuration.Texts.For(_services)[_rightErrorTextIds[requestedRight.Value]], infoAreaService.Schema.InfoAreaName));
                }

                // Stores the resolved unit name so the view command and any option copies use the
                // same name as the configuration found.
                if (expand != null)
                    _options.Name = expand.Name;

                // The view command loads the record, its linked items, breadcrumbs and table
                // caption in one call.
                IBuildExpandViewCommand command = _services.Get<IViewService>().CreateCommand<IBuildExpandViewCommand>();
                // Parent links, triggers and value extras are turned off; edit and new modes ask
                // for the Edit field control, read mode for Details.
                command.Options = new BuildExpandViewOptions
                {
                    Uid = uid,
                    ExpandName = _options.Name,
                    IncludeValues = true,
                    IncludeBreadCrumbTrail = true,
                    IncludeParentLinks = false,
                    IncludeTriggers = false,
                    IncludeValueExtras = false,
                    IncludeTableCaption = true,
                    FieldControlType = Mode != ExpandMode.Read ? Configuration.Contracts.FieldControlType.Edit : Configuration.Contracts.FieldControlType.Details
                };

                // Everything below reads this view; its Items dictionary is expected to hold a
                // "Root" entry.
                _expandView = command.Execute();
                // Later changes to _businessObject (defaults, template) change the object inside
                // the view, so fields built from the view see the new values.
                _businessObject = _expandView.Items["Root"].BusinessObject;
                // Computed once so the model, page header and quick actions share one style.
                _style = _expandView.ExpandConfig.ViewManagerObject.ToStyleOrColor();

                // Overwrite loaded values with default values
                if (_options.DefaultFields != null && _options.DefaultValues != null)
                {
                    // Pairs fields and values by position and stops at the shorter array. With
                    // fields ["Name","7","other"] and values ["x","y"], only "Name" and "7" are
                    // processed.
                    string[] fields = _options.DefaultFields;
                    string[] values = _options.DefaultValues;
                    int length = Math.Min(fields.Length, values.Length);

                    // An entry is resolved first as a schema field name, then as a numeric id.
                    // Entries that are neither are skipped without error.
                    for (var i = 0; i < length; i++)
                    {
                        // val is the name of a field
                        if (infoAreaService != null && infoAreaService.Schema.TryGetFieldId(fields[i], out int fieldId) ||
                            Int32.TryParse(fields[i], out fieldId))
                        {
                            // Values are set as raw strings; any conversion is left to the
                            // business object.
                            _businessObject.Set(fieldId, values[i]);
                        }
                    }
                }

                // A record template is applied only for brand-new records in New mode. The copy
                // source is CopyUid, or the Link option when CopyUid is missing.
                if (Mode == ExpandMode.New && uid.IsNew)
                {
                    // Runs after the default values, so template values can overwrite defaults
                    // given for the same fields.
                    _businessObject.ApplyRecordTemplate(_options.CopyFilter, _options.CopyUid ?? (RecordUid)_options.Link, _options.CopyName);
                }

                // Establish a default ActionScope for the action url rewiter
                using (IActionScope scope = ActionScope.Enter())
                {
                    // The scope has to be filled before the header and quick actions are built so
                    // their actions can pick up uid, link and link2.
                    PopulateActionScope(scope);

                    // Load header
                    string headerName = _expandView.ExpandConfig.HeaderGroupName ?? _expandView.ExpandConfig.InfoAreaId;
                    // headerName falls back to the info area id when the expand configuration has
                    // no header group; if both are null, no candidates are produced.
                    string[] unitNameCandidates = GetHeaderUnitNames(Mode, headerName).ToArray();
                    // _headerUnit is set before BuildHeader and BuildRelatedResultShims run,
                    // because both read it.
                    _headerUnit = _services.Get<IHeaderService>().GetHeaderUnit(unitNameCandidates);

                    // Quick actions are left out in New mode and whenever the caller turned them
                    // off, as CreateHeader does.
                    var model = new Expand.Expand(_options)
                    {
                        Uid = _businessObject.Uid,
                        Style = _style,
                        TopHeader = BuildHeader(),
                        QuickActions = IncludeQuickActions && Mode != ExpandMode.New ? BuildQuickActions() : null,
                        HideSubmitButtons = BuildHideSubmitButtons()
                    };

                    // Add table caption as page header
                    PageHeader pageHeader = BuildPageHeader();
                    // The table caption becomes the title and header text only when the view
                    // supplied one.
                    if (pageHeader != null)
                    {
                        model.Title = pageHeader.Text;
                        model.TopHeader.PageHeader = pageHeader;
                    }

                    // Build details only when requested and no overview is available
                    // (including details before checking for an overview can be the result of irreversible changes done to field info for CHILDREN* panels)
                    if (IncludeOverviewOrDetails)
                    {
                        // Evaluate overview
                        ExpandOverview overview = BuildOverview();

                        // An overview counts only when it holds at least one tile; related result
                        // shims alone do not count.
                        if (HasOverview(overview))
                        {
                            // Include overview
                            model.Overview = overview;
                        }
                        else
                        {
                            // Include Details
                            model.Details = BuildDetails();
                        }
                    }
                    else
                    {
                        // Build Overview (when requested)
                        if (IncludeOverview)
                            model.Overview = BuildOverview();

                        // Build Details (when requested or in edit/new mode)
                        if (IncludeDetails)
                            model.Details = BuildDetails();
                    }

                    // Returned inside the using block, so the scope stays open until the model is
                    // fully built.
                    return model;
                }
            }

            /// <summary>
            /// Uses the loaded business object's uid rather than the options uid, so a uid
            /// completed in Execute is what actions see.
            /// </summary>
            private void PopulateActionScope(IActionScope scope)
            {
                scope.Set("uid", _businessObject.Uid);
                scope.Set("link", _options.Link);
                scope.Set("link2", _options.Link2);
            }

            #region Header

            /// <summary>
            /// Null when the view has no table caption; Execute then leaves the title and page
            /// header unset.
            /// </summary>
            private PageHeader BuildPageHeader()
            {
                update.Crm.Contracts.Services.TableCaptionResultItem item = _expandView.TableCaption;
                if (item == null) return null;

                return new PageHeader
                {
                    Text = item.Text,
                    Style = _style
                };
            }

            /// <summary>
            /// Returns a populated header from the chosen unit, or the service's empty header when
            /// none can be created.
            /// </summary>
            private Header BuildHeader()
            {
                IHeaderService headerService = _services.Get<IHeaderService>();

                // _headerUnit can be null when no candidate matched; the service then returning
                // null leads to the empty header.
                Header topHeader = headerService.CreateHeader(_headerUnit);

                if (topHeader == null)
                {
                    // Create empty header
                    return headerService.CreateEmptyHeader();
                }

                // Whatever its name, the first item is always pinned; only an item named "Edit"
                // has its action rewritten.
                if (topHeader.Items != null && topHeader.Items.Count > 0)
                {
                    // Set pinned flag of first (hotspot) action to always display the edit action only.
                    ActionItem hotspot = topHeader.Items[0];
                    // In read mode the edit item opens this record in edit mode; in edit or new
                    // mode it is replaced by a save button.
                    if (hotspot.Name == "Edit")
                    {
                        if (Mode == ExpandMode.Read)
                        {
                            // A copy of the options is used, so the caller's options stay
                            // unchanged while the action carries the same uid, name and links.
                            hotspot.Action = new ExpandOptions(_options).ToAction("expand/edit");
                        }
                        else
                        {
                            // Force submit instead of linking to !submit action when in edit mode
                            topHeader.Items[0] = hotspot = headerService.CreateItemFromButton("Save") ??
                                new ActionItem { Image = "Ok", Action = new UrlAction("#submit") };
                        }
                    }

                    // Pinning applies to the first item as it stands now, which is the Save item
                    // after a replacement.
                    hotspot.Pinned = true;
                }

                // override text from the hotspot button with the user readable version of the link uid (which is the tablecaption)
                if (_expandView.BreadCrumbs != null)
                {
                    // Only the last breadcrumb is used; an empty breadcrumb list leaves the header
                    // text and action as the unit set them.
                    BreadCrumb lastBreadCrumb = _expandView.BreadCrumbs.LastOrDefault(); // [Main Root, Offer/Event/Campaign] 
                    if (lastBreadCrumb != null)
                    {
                        update.Crm.Contracts.Services.TableCaptionResultItem description = lastBreadCrumb.TableCaption;
                        if (description != null)
                        {
                            // Replaces the header text and action with the last breadcrumb's
                            // caption and its default select action.
                            topHeader.Text = description.Text;
                            topHeader.Action = _services.GetDefaultSelectAction(description.Uid);
                        }
                    }
                }

                return topHeader;
            }

            /// <summary>
            /// Builds the quick actions and fills their placeholders from the current record.
            /// </summary>
            private QuickActions BuildQuickActions()
            {
                IHeaderService headerService = _services.Get<IHeaderService>();
                // The unit name is "Expand.QuickActions:" followed by the header group name; with
                // no group name the name is just the prefix.
                QuickActions quickActions = headerService.CreateQuickActions("Expand.QuickActions:" + _expandView.ExpandConfig.HeaderGroupName, _style);

                BusinessObjectPlaceholderValueProvider businessObjectProvider = new BusinessObjectPlaceholderValueProvider(_businessObject);
                // Placeholders in the action arguments are replaced with values from the current
                // business object before the actions are returned.
                headerService.EvaluateItemsAndReplacePlaceholders(quickActions, businessObjectProvider);

                return quickActions;
            }

            #endregion

            #region Details & Links

            /// <summary>
            /// Builds the detail panels. The order of steps matters: field infos are completed with
            /// schema data before any panel reads them.
            /// </summary>
            private ExpandDetails BuildDetails()
            {
                // Materialized because the list is used twice: for conditional rights and in the
                // returned details.
                List<LinkRecordUid> links = BuildLinks().ToList();
                // Changes the shared field infos in place (function names, ReadOnly and
                // DisableControl attributes), which the panel builders then read.
                ComplementFieldInfoWithSchema(links);

                // Panels that build nothing (null) are already filtered out by BuildPanels.
                var panels = BuildPanels().ToList();

                // In expand view mode, replace CHILDREN panels with related result buttons
                if (!panels.Any(p => p is ExpandChildrenPanel))
                {
                    // Each related action becomes a children panel that holds only that action.
                    IEnumerable<ExpandChildrenPanel> childPanels = from action in BuildRelatedResultShims()
                                                                   select new ExpandChildrenPanel
                                                                   {
                                                                       Action = action
                                                                   };
                    panels.AddRange(childPanels);
                }

                // HasOverview() builds the overview a second time, just to set this flag.
                return new ExpandDetails
                {
                    Links = links,
                    Panels = panels,
                    HasOverview = HasOverview()
                };
            }

            /// <summary>
            /// Yields Link, then Link2, and skips any that are null or invalid, so the result can
            /// be empty.
            /// </summary>
            private IEnumerable<LinkRecordUid> BuildLinks()
            {
                if (_options.Link != null && _options.Link.IsValid) yield return _options.Link;
                if (_options.Link2 != null && _options.Link2.IsValid) yield return _options.Link2;
            }

            /// <summary>
            /// Complement field groups.
            /// </summary>
            private void ComplementFieldInfoWithSchema(IEnumerable<LinkRecordUid> links)
            {
                // Field infos are changed on this shared field control object, and BuildPanels
                // later reads the same objects.
                Configuration.Contracts.FieldControl fieldControl = _expandView.FieldControl;
                IDatabaseSchema databaseSchema = _services.Get<IDatabaseSchema>();
                bool editing = Mode != ExpandMode.Read;
                IList<ConditionalRight> conditionalRights = null;
                // Conditional rights are checked only in Edit mode, where they are checked against
                // write access with the given links.
                if (Mode == ExpandMode.Edit)
                {
                    var options = new CheckConditionalRightsOptions
                    {
                        Flags = CheckRightsFlags.CheckWriteRight
                    };

                    // The result is handed on only for fields of the root info area, see the call
                    // below.
                    conditionalRights = _businessObject.CheckConditionalRights(options, links.Select(l => l.AsLink()).ToList());
                }

                ICrmBaseSession session = _services.Get<ICrmBaseSession>();
                // Each field info is processed once, no matter which panel holds it.
                foreach (Configuration.Contracts.FieldInfo field in fieldControl.GetFieldInfos())
                {
                    int fieldId = field.FieldId;
                    // Fields with a negative id or no info area have no schema entry to complete,
                    // so they are left as they are.
                    if (fieldId < 0 || String.IsNullOrEmpty(field.InfoAreaId)) continue;

                    var infoAreaSchema = databaseSchema[field.InfoAreaId];
                    var fieldSchema = infoAreaSchema[fieldId];

                    // Update function name with Info Area id and field name
                    if (String.IsNullOrEmpty(field.Function))
                        field.Function = fieldControl.BuildUniqueName(fieldSchema.Name);

                    // Read mode only gets function names; the read-only and disabled attributes
                    // are added only when editing.
                    if (editing)
                    {
                        // Conditional rights apply only to fields of the root record's info area;
                        // linked fields get null and so use static rights only.
                        ApplyFieldRestrictions(field, infoAreaSchema, fieldSchema, field.InfoAreaId == _businessObject.InfoArea.InfoAreaId ? conditionalRights : null, session.User.IsSuperUser, Mode);
                    }
                }
            }

            /// <summary>
            /// Adds ReadOnly when IsFieldReadOnly says so, and DisableControl when the schema marks
            /// the field Disabled; both may be added.
            /// </summary>
            private static void ApplyFieldRestrictions(Configuration.Contracts.FieldInfo field, IInfoAreaSchema infoAreaSchema, IFieldSchema fieldSchema, IEnumerable<ConditionalRight> conditionalRights, bool isSuperUser, ExpandMode mode)
            {
                // Computed first because the ReadOnly and DisableControl checks are independent of
                // each other.
                bool readOnly = IsFieldReadOnly(infoAreaSchema, fieldSchema, conditionalRights, isSuperUser, mode);

                if (readOnly)
                    ApplyFieldAttribute(field, Configuration.Contracts.FieldAttributeId.ReadOnly);

                // Disabled comes from the field schema alone, whatever the mode or rights.
                if (fieldSchema.Attributes.HasFlag(FieldAttributes.Disabled))
                    ApplyFieldAttribute(field, Configuration.Contracts.FieldAttributeId.DisableControl);
            }

            /// <summary>
            /// Combines info area rights, field rights, field attributes and the field category;
            /// any one true condition makes the field read-only.
            /// </summary>
            private static bool IsFieldReadOnly(IInfoAreaSchema infoAreaSchema, IFieldSchema fieldSchema, IEnumerable<ConditionalRight> conditionalRights, bool isSuperUser, ExpandMode mode)
            {
                // Binary fields are exempt from the create, when and NoWriteDb checks, so a binary
                // field stays editable in those cases. NoEditSuperuser makes a field read-only for
                // every user who is not a superuser.
                bool readOnly =
                    // Infoarea rights
                    !infoAreaSchema.Rights.HasFlag(RightsFlags.RightRead) ||
                    // New mode
                    (mode == ExpandMode.New && !infoAreaSchema.Rights.HasFlag(RightsFlags.RightCreate)) ||
                    // Edit mode
                    (mode == ExpandMode.Edit && !infoAreaSchema.Rights.HasFlag(RightsFlags.RightWhen)) ||
                    // Subselect infoarea
                    infoAreaSchema.Rights.HasFlag(RightsFlags.RightSubselect) ||
                    // Field rights
                    // New mode
                    (mode == ExpandMode.New && !fieldSchema.Rights.HasFlag(RightsFlags.RightCreate) && fieldSchema.DataType != FieldDataType.Binary) ||
                    // Edit mode
                    (mode == ExpandMode.Edit && !fieldSchema.Rights.HasFlag(RightsFlags.RightWhen) && fieldSchema.DataType != FieldDataType.Binary) ||
                    // Field Code
                    (fieldSchema.Attributes.HasFlag(FieldAttributes.NoWriteDb) && fieldSchema.DataType != FieldDataType.Binary) ||
                    (fieldSchema.Attributes.HasFlag(FieldAttributes.NoEditSuperuser) && isSuperUser == false) ||
                    // Readonly category
                    fieldSchema.Category.HasFlag(FieldCategory.MdReadonly);

                // Optionally use conditional rights
                if (readOnly || conditionalRights == null) return readOnly;

                // Conditional rights can only make an editable field read-only. An entry with
                // FieldId -1 matches every field, and any other entry matches only its own field
                // id.
                readOnly = conditionalRights.FirstOrDefault(cr => cr.FieldId == -1 || cr.FieldId == fieldSchema.FieldId) != null;

                return readOnly;
            }

            /// <summary>
            /// Ensures the field carries the given attribute with EditmodeAll, either by adding it
            /// or by widening the edit mode of an existing one.
            /// </summary>
            private static void ApplyFieldAttribute(Configuration.Contracts.FieldInfo field, Configuration.Contracts.FieldAttributeId attributeId)
            {
                // Apply Attributes
                if (field.Attributes == null)
                {
                    // A field with no attributes gets a new one-element array holding only this
                    // attribute.
                    field.Attributes = new[] { new Configuration.Contracts.FieldAttribute(attributeId, String.Empty, Configuration.Contracts.EditModes.EditmodeAll) }; return;
                }

                // Only the first matching attribute is widened; any duplicates keep their edit
                // mode.
                Configuration.Contracts.FieldAttribute attribute = field.Attributes.FirstOrDefault(a => a.AttributeId == attributeId);
                // Concat and ToArray create a new array; the old array is left unchanged.
                if (attribute == null)
                    field.Attributes = field.Attributes.Concat(new[] { new Configuration.Contracts.FieldAttribute(attributeId, String.Empty, Configuration.Contracts.EditModes.EditmodeAll) }).ToArray();
                else
                    attribute.EditMode = Configuration.Contracts.EditModes.EditmodeAll;
            }

            /// <summary>
            /// Turns a field with a separator format into one text-span field.
            /// </summary>
            private Field BuildCombinedField(FieldDescriptor descriptor, IEnumerator<Configuration.Contracts.FieldInfo> fieldEnumerator, string format)
            {
                // The panel's enumerator is passed in, so any fields it moves past are not seen
                // again by the caller's loop.
                var textSpans = TextSpans.CreateDetailsSpans(fieldEnumerator, format, GetBusinessObject).Deflate(false, true).ToList();
                // An empty combined field is dropped unless empty fields are shown.
                if (textSpans.Count <= 0 && !IncludeEmptyFields) return null;

                // The joined text is stored as the descriptor's value, next to the spans
                // themselves.
                descriptor.Value = textSpans.AsString();

                // The field is created under type "CombinedField", with the field's function as
                // name and a label from BuildFieldLabel.
                return FieldsFactory.CreateField<IList<ITextSpan>>(textSpans, descriptor, "CombinedField",
                    descriptor.FieldInfo.Function,
                    BuildFieldLabel(descriptor.FieldInfo), false);
            }

            /// <summary>
            /// Finds the business object behind a field through its alias in the expand view items.
            /// </summary>
            private IBusinessObject GetBusinessObject(Configuration.Contracts.FieldInfo field)
            {
                // Fields with a negative id have no data, so no business object is looked up for
                // them.
                if (field.FieldId < 0) return null;

                ExpandViewItem viewItem;
                // A missing alias or one not found in the view gives null rather than an
                // exception.
                if (field.Alias == null || !_expandView.Items.TryGetValue(field.Alias, out viewItem)) return null;

                return viewItem.BusinessObject;
            }

            /// <summary>
            /// Returns null for a field with HideCaption or a negative id.
            /// </summary>
            private string BuildFieldLabel(Configuration.Contracts.FieldInfo field)
            {
                string text = null;

                // HideCaption and the field id are checked before any label lookup.
                if (!field.HasAttribute(Configuration.Contracts.FieldAttributeId.HideCaption) &&
                    field.FieldId >= 0)
                {
                    IBusinessObject businessObject = GetBusinessObject(field);
                    // The configured label comes first; the schema label of the alias's info area
                    // is used only if that text is empty.
                    text = field.Label.GetText();

                    // Fallback to field from expand item, if any
                    if (String.IsNullOrEmpty(text) && businessObject != null)
                        text = businessObject.InfoArea.Schema[field.FieldId].Label;
                }

                return text;
            }

            #endregion

            #region Overview

            /// <summary>
            /// Builds the overview from the tiles plus related result actions.
            /// </summary>
            private ExpandOverview BuildOverview()
            {
                // Related actions come from the header unit first. CHILDREN panels are built only
                // when that gives null, and their actions are used instead.
                return new ExpandOverview
                {
                    Tiles = BuildOverviewTiles(),
                    RelatedResultShims = BuildRelatedResultShims().ToListOrNull() ??
                                         BuildPanels(p => p.Type != null && p.Type.StartsWith("CHILDREN"))
                                             .Cast<ExpandChildrenPanel>()
                                             .Select(p => p.Action).ToListOrNull()
                };
            }

            /// <summary>
            /// Returns null at the first missing link: no field control, no attributes, or no
            /// "tiles" attribute.
            /// </summary>
            private Tiles.Tiles BuildOverviewTiles()
            {
                Configuration.Contracts.FieldControl fieldControl = _expandView.FieldControl;
                if (fieldControl == null) return null;

                Configuration.Contracts.FieldControlAttribute[] controlAttributes = fieldControl.Attributes;
                if (controlAttributes == null) return null;

                // The key "tiles" is matched case-insensitively, and its value names the tiles
                // unit to load.
                Configuration.Contracts.FieldControlAttribute item = controlAttributes.FirstOrDefault(a =>
                    String.Compare(a.Key, "tiles", StringComparison.OrdinalIgnoreCase) == 0);
                if (item == null) return null;

                return _services.Get<ITilesService>().GetTiles(new TilesOptions { Name = item.Value });
            }

            /// <summary>
            /// Builds a full overview each time it is called, including tiles and panels, just to
            /// answer yes or no.
            /// </summary>
            private bool HasOverview()
            {
                return HasOverview(BuildOverview());
            }

            /// <summary>
            /// An overview counts only when it has at least one tile item.
            /// </summary>
            private static bool HasOverview(ExpandOverview overview)
            {
                // true, if there is an overview, false if there is no overview.
                return overview != null && overview.Tiles != null && overview.Tiles.Items != null && overview.Tiles.Items.Count > 0;
            }

            #endregion

            /// <summary>
            /// Yields the related actions the user may open, each as a URL action.
            /// </summary>
            private IEnumerable<UrlAction> BuildRelatedResultShims()
            {
                Configuration.Contracts.Header headerUnit = _headerUnit;
                // With no header unit, or one with no info areas, there are no related actions.
                if (headerUnit == null) yield break;
                if (headerUnit.InfoAreas == null) yield break;

                // Actions are resolved from the same _headerUnit that BuildHeader used.
                IEnumerable<Action> actions = _services.Get<IHeaderService>().GetRelatedActions(_headerUnit);
                foreach (Action relatedAction in actions)
                {
                    if (CanDisplayRelatedAction(relatedAction))
                    {
                        // The target is changed on the Action object itself, so the same object
                        // now points at "search/result".
                        if (relatedAction.Target == "search") relatedAction.Target = "search/result";

                        yield return relatedAction.ToUrlAction();
                    }
                }
            }

            /// <summary>
            /// Only search actions whose "infoAreaId" argument names an info area with read rights
            /// are shown; every other target returns false.
            /// </summary>
            private bool CanDisplayRelatedAction(Action relatedAction)
            {
                if (relatedAction.Target == null) return false;

                // Matches "search" and any target starting with it, such as "search/result".
                if (relatedAction.Target.StartsWith("search"))
                {
                    IDatabaseSchema databaseSchema = _services.Get<IDatabaseSchema>();
                    Configuration.Contracts.ActionArgument infoAreaIdArgument = relatedAction.Arguments.FirstOrDefault(a => String.Equals(a.Name, "infoAreaId"));
                    // Any read bit is enough here, unlike the exact mask check in
                    // BuildChildrenPanel.
                    if (infoAreaIdArgument != null && (databaseSchema[infoAreaIdArgument.Value].Rights & RightsFlags.RightRead) != 0) return true;
                }

                return false;
            }

            /// <summary>
            /// Reads the "Expand.HideSubmitButtons" web config value, false by default.
            /// </summary>
            private bool BuildHideSubmitButtons()
            {
                return _services.Get<Configuration.Contracts.IConfigurationSession>().Configuration.GetWebConfigValue("Expand.HideSubmitButtons", false);
            }

            #region IFieldFactoryContext

            IServiceLocator IFieldFactoryContext.Services
            {
                get { return _services; }
            }

            /// <summary>
            /// Used by the field factory to look up a field description by alias and id.
            /// </summary>
            FieldDescriptor IFieldFactoryContext.GetFieldOrDefault(string alias, int fieldId)
            {
                Configuration.Contracts.FieldControl fieldControl = _expandView.FieldControl;
                if (fieldControl == null) return null;

                // Panels are searched in order and the first panel with a matching alias and id is
                // used; later duplicates are never seen.
                foreach (Configuration.Contracts.FieldPanel panel in fieldControl.Panels)
                {
                    Configuration.Contracts.FieldInfo fieldInfo = panel.GetFieldInfos().FirstOrDefault(f => f.Alias == alias && f.FieldId == fieldId);
                    if (fieldInfo != null)
                        return BuildFieldDescriptor(fieldInfo, panel);
                }

                return null;
            }

            #endregion

            #region Panels (Fields, Children, etc.)

            /// <summary>
            /// Yields one panel per matching field panel, in configuration order, and leaves out
            /// panels whose builder returns null.
            /// </summary>
            private IEnumerable<IExpandPanel> BuildPanels(Predicate<Configuration.Contracts.FieldPanel> filter = null)
            {
                Configuration.Contracts.FieldControl fieldControl = _expandView.FieldControl;
                if (fieldControl == null) yield break;

                // Builders are created per call because the PARTICIPANTS entry depends on the
                // control type.
                Dictionary<string, Func<Configuration.Contracts.FieldPanel, IExpandPanel>> builders = CreateBuilders(fieldControl.ControlType);

                // With no filter every panel is processed; BuildOverview passes a filter that
                // keeps only CHILDREN panel types.
                foreach (Configuration.Contracts.FieldPanel panel in fieldControl.Panels.Where(p => filter == null || filter(p)))
                {
                    IExpandPanel expandPanel = BuildExpandPanel(builders, panel);
                    // Nulls are dropped here, so callers never see a null panel.
                    if (expandPanel != null) yield return expandPanel;
                }
            }

            /// <summary>
            /// Maps the start of a panel type to the method that builds that panel.
            /// </summary>
            private Dictionary<string, Func<Configuration.Contracts.FieldPanel, IExpandPanel>> CreateBuilders(Configuration.Contracts.FieldControlType controlType)
            {
                Dictionary<string, Func<Configuration.Contracts.FieldPanel, IExpandPanel>> builders = new Dictionary<string, Func<Configuration.Contracts.FieldPanel, IExpandPanel>>
                {
                    { "TAB", BuildFieldPanel },
                    { "GRID", BuildFieldPanel },
                    { "CHILDREN", BuildChildrenPanel },
                    { "INSIGHTBOARD", BuildInsightBoardPanel },
                    { "REPPARTICIPANTS", BuildRepParticipantsPanel },
                    { "PARTICIPANTS", BuildRepParticipantsPanel },
                    { "LINKPARTICIPANTS", BuildLinkParticipantsPanel }
                };
                // In details controls, PARTICIPANTS panels combine representative and link
                // participants instead of the plain field panel.
                if (controlType == Configuration.Contracts.FieldControlType.Details)
                    builders.Set("PARTICIPANTS", BuildParticipantsPanel);

                return builders;
            }

            /// <summary>
            /// Picks the first builder whose key starts the panel type. No key is a prefix of
            /// another, so at most one key can match.
            /// </summary>
            private IExpandPanel BuildExpandPanel(Dictionary<string, Func<Configuration.Contracts.FieldPanel, IExpandPanel>> builders, Configuration.Contracts.FieldPanel panel)
            {
                string panelType = panel.Type;

                // Panels without a type are plain field panels.
                if (String.IsNullOrEmpty(panelType))
                    return BuildFieldPanel(panel);

                // Matching is by prefix, so "CHILDREN_X_10" uses the CHILDREN builder; a type with
                // no known prefix returns null and the panel is dropped.
                foreach (string typeKey in builders.Keys)
                {
                    if (panelType.StartsWith(typeKey))
                    {
                        Func<Configuration.Contracts.FieldPanel, IExpandPanel> builder = builders[typeKey];
                        return builder(panel);
                    }
                }

                return null;
            }

            #region Field Panels

            /// <summary>
            /// Builds a read-only panel of display fields, or hands off to the edit version in edit
            /// and new modes.
            /// </summary>
            private ExpandFieldPanel BuildFieldPanel(Configuration.Contracts.FieldPanel panel)
            {
                // Do not include labels and editor controls
                if (Mode != ExpandMode.Read)
                    return BuildFieldPanelForEdit(panel);

                // The label's GetText result is used as the panel title.
                var expandPanel = new ExpandFieldPanel { Title = panel.Label.GetText(), Items = new List<Field>() };

                // An explicit enumerator is used so BuildCombinedField can move through the fields
                // that make up a combined value.
                IEnumerator<Configuration.Contracts.FieldInfo> fieldEnumerator = ((IEnumerable<Configuration.Contracts.FieldInfo>)panel.Fields).GetEnumerator();
                while (fieldEnumerator.MoveNext())
                {
                    Configuration.Contracts.FieldInfo fieldInfo = fieldEnumerator.Current;
                    Configuration.Contracts.FieldAttribute[] attrs = fieldInfo.Attributes;

                    // Fields marked Combined, List, Text or Detail are parts of other fields and
                    // are not shown alone.
                    bool combined = attrs != null && attrs.Any(a => a.AttributeId == Configuration.Contracts.FieldAttributeId.Combined);
                    bool isSeparator = attrs != null && attrs.Any(a => a.AttributeId == Configuration.Contracts.FieldAttributeId.List || a.AttributeId == Configuration.Contracts.FieldAttributeId.Text || a.AttributeId == Configuration.Contracts.FieldAttributeId.Detail);
                    if (combined || isSeparator) continue;

                    // Fields whose function is a layout marker ($LineFeed, $Separator, $Caption,
                    // $Text) are skipped.
                    if (new[] { "$LineFeed", "$Separator", "$Caption", "$Text" }.Contains(fieldInfo.Function)) continue;

                    // A SeparatorText attribute starts a combined field, and its value is the
                    // format for the combined text.
                    string combinedField = fieldInfo.GetAttributeValueOrDefault(Configuration.Contracts.FieldAttributeId.SeparatorText);
                    FieldDescriptor descriptor = BuildFieldDescriptor(fieldInfo, panel);
                    Field field = null;

                    // A combined field decides for itself whether it is empty; other fields are
                    // shown only with a value or when empty fields are included.
                    if (combinedField != null)
                    {
                        field = BuildCombinedField(descriptor, fieldEnumerator, combinedField);
                    }
                    else if (!String.IsNullOrEmpty(descriptor.Value) || IncludeEmptyFields)
                    {
                        field = this.CreateField(descriptor, IsLinked(descriptor));
                    }

                    // Every shown field gets a display selector action, which may be null.
                    if (field != null)
                    {
                        // The display selector is built from the same descriptor as the field.
                        field.SelectorAction = this.CreateDisplaySelector(descriptor);
                        expandPanel.Items.Add(field);
                    }
                }

                // Panels left with no fields return null and are dropped from the details.
                return expandPanel.Items.Count > 0 ? expandPanel : null;
            }

            /// <summary>
            /// Builds the edit or new form panel. Each field becomes a hidden, read-only or editor
            /// field, and each saved field is named so SaveCommand can find it.
            /// </summary>
            private ExpandFieldPanel BuildFieldPanelForEdit(Configuration.Contracts.FieldPanel panel)
            {
                var expanPanel = new ExpandFieldPanel { Title = panel.Label.GetText(), Items = new List<Field>() };

                // Edit mode keeps attributes valid for overwrite, New mode those valid for insert.
                var editMode = Mode == ExpandMode.Edit
                                    ? Configuration.Contracts.EditModes.EditmodeOverwrite
                                    : Configuration.Contracts.EditModes.EditmodeInsert;

                foreach (Configuration.Contracts.FieldInfo field in panel.Fields)
                {
                    // First filter out empty fields
                    if (field.InfoAreaId == null) continue;

                    // Filter out attribute for this edit mode
                    IList<Configuration.Contracts.FieldAttribute> fieldAttributes = field.Attributes.ToListOrNull();
                    // Drops attributes whose edit mode does not include the current one and writes
                    // the result back to the shared field info. ApplyFieldAttribute runs earlier
                    // in BuildDetails, so the attributes it added are already present when this
                    // filter runs.
                    if (fieldAttributes != null)
                    {
                        // The bitwise test keeps an attribute only if it shares at least one edit
                        // mode bit with the current mode.
                        fieldAttributes.RemoveWhere(a => (a.EditMode & editMode) == 0);
                        field.Attributes = fieldAttributes.ToArray();
                    }

                    // A Combined field with a function becomes a hidden field further down;
                    // without a function it is skipped.
                    bool skip = fieldAttributes != null && fieldAttributes.Any(a => a.AttributeId == Configuration.Contracts.FieldAttributeId.Combined);
                    bool isSeparator = fieldAttributes != null && fieldAttributes.Any(a => a.AttributeId == Configuration.Contracts.FieldAttributeId.List || a.AttributeId == Configuration.Contracts.FieldAttributeId.Text || a.AttributeId == Configuration.Contracts.FieldAttributeId.Detail);

                    // List, Text and Detail fields are always skipped in edit forms.
                    if ((skip && String.IsNullOrEmpty(field.Function)) || isSeparator) continue;

                    // ReadOnly may come from the configuration or from ApplyFieldRestrictions.
                    bool readOnly = fieldAttributes != null && fieldAttributes.Any(a => a.AttributeId == Configuration.Contracts.FieldAttributeId.ReadOnly);

                    FieldDescriptor descriptor = BuildFieldDescriptor(field, panel);
                    // A selector means the field can be picked from another record.
                    ActionItem selectorAction = this.CreateEditorSelector(descriptor);
                    if (selectorAction != null)
                    {
                        var selectorOptions = new RecordSelectorOptions();
                        selectorOptions.Apply(selectorAction.Action);

                        // Only selectors that target an info area are prefilled from an existing
                        // link.
                        if (!String.IsNullOrEmpty(selectorOptions.InfoAreaId))
                        {
                            PopulateWithExistingLink(selectorOptions, descriptor);
                        }
                    }

                    // A field is linked when its info area is neither the root's nor the root's
                    // base.
                    bool linked = IsLinked(descriptor);
                    Field f;

                    // Order of the checks: Combined gives a hidden field; a non-root field without
                    // a selector gives display only; ReadOnly gives a hidden field with a display
                    // copy added before it; anything else gets an editor.
                    if (skip)
                    {
                        f = this.CreateHiddenField(descriptor);
                    }
                    else if (field.Alias != "Root" && selectorAction == null)
                    {
                        // Fields of linked records cannot be edited directly unless they have a
                        // selector.
                        f = BuildReadOnlyField(descriptor, linked);
                    }
                    else if (readOnly)
                    {
                        // The hidden field still posts the value, while the display copy shows it;
                        // the display copy is added to the panel first.
                        f = this.CreateHiddenField(descriptor);
                        // May return null, in which case only the hidden field is added.
                        Field roField = BuildReadOnlyField(descriptor, linked);
                        if (roField != null)
                            expanPanel.Items.Add(roField);
                    }
                    else
                    {
                        // The new-mode flag tells the factory that the editor is for a record
                        // being created.
                        f = this.CreateEditorField(descriptor, Mode == ExpandMode.New, linked);
                    }

                    if (f != null)
                    {
                        // The selector is attached before the binary check below, which looks at
                        // it.
                        f.SelectorAction = selectorAction;

                        // If no editor and no selector on plugin, render a hidden field.
                        if (descriptor.Field.DataType == FieldDataType.Binary && f.SelectorAction == null)
                            f = this.CreateHiddenField(descriptor);

                        if (f != null)
                        {
                            // The posted key is "fields[" plus FieldKey.Format. With alias "Root"
                            // and id 5 it is "fields[Root/5]", which ValidateMustFields and
                            // BuildBusinessObject both parse back to "Root/5".
                            if (!DoNotSaveField(fieldAttributes))
                                f.ValueName = "fields[" + FieldKey.Format(field.Alias, field.FieldId) + "]";

                            // The configured function is used as the field name when the factory
                            // did not set one.
                            if (f.Name == null && field.Function != null)
                                f.Name = field.Function;

                            expanPanel.Items.Add(f);
                        }
                    }
                }

                return expanPanel;
            }

            /// <summary>
            /// Null attributes count as saveable.
            /// </summary>
            private static bool DoNotSaveField(IEnumerable<Configuration.Contracts.FieldAttribute> attributes)
            {
                if (attributes != null)
                    return attributes.Any(a => a.AttributeId == Configuration.Contracts.FieldAttributeId.DoNotSave);

                return false;
            }

            #endregion

            #region FieldDescriptor

            /// <summary>
            /// Builds the descriptor from the field's business object, which can be null for
            /// unknown aliases or negative ids.
            /// </summary>
            private FieldDescriptor BuildFieldDescriptor(Configuration.Contracts.FieldInfo field, Configuration.Contracts.FieldPanel panel)
            {
                return this.CreateDescriptor(GetBusinessObject(field), field, panel);
            }

            #endregion

            #region ReadOnly Field

            /// <summary>
            /// Wraps the normal field and adds "Display:" in front of its UI hint, so it renders
            /// read-only.
            /// </summary>
            private Field BuildReadOnlyField(FieldDescriptor descriptor, bool isLinked)
            {
                Field field = this.CreateField(descriptor, isLinked);

                // A null field is returned as null without changes.
                if (field != null)
                    field.UIHint = "Display:" + field.UIHint;

                return field;
            }

            /// <summary>
            /// Fills the descriptor value from an existing linked record. The current record's own
            /// link comes first, then Link, then Link2.
            /// </summary>
            private void PopulateWithExistingLink(RecordSelectorOptions selectorOptions, FieldDescriptor descriptor)
            {
                if (selectorOptions == null || descriptor == null) return;

                // Use existing link found in expand options
                ISearchService searchService = _services.Get<ISearchService>();

                // A record that is not saved yet has no stored links, so only the options links
                // are tried.
                if (_businessObject != null)
                {
                    // Current business object contains link
                    if (_businessObject.Uid.IsValid)
                    {
                        // The link name is built from the selector's info area and link id.
                        IBusinessObject linkedBo = _businessObject.GetLinkedBusinessObject(selectorOptions.InfoAreaId.FormatLinkName(selectorOptions.LinkId));
                        if (linkedBo != null)
                        {
                            ProcessExistingLink(searchService, new LinkRecordUid(linkedBo.Uid, selectorOptions.LinkId), selectorOptions, descriptor);
                            return;
                        }
                    }
                }

                // Link2 is tried only when Link does not match the selector's info area and link
                // id.
                if (ProcessExistingLink(searchService, _options.Link, selectorOptions, descriptor)) return;

                // The result is not checked because this is the last option.
                ProcessExistingLink(searchService, _options.Link2, selectorOptions, descriptor);
            }

            /// <summary>
            /// Returns true when the link matches, even if the selection gives no value. That stops
            /// the caller from trying further links.
            /// </summary>
            private static bool ProcessExistingLink(ISearchService searchService, LinkRecordUid link, RecordSelectorOptions selectorOptions, FieldDescriptor descriptor)
            {
                // Matching needs a valid link with the same info area and link id as the selector.
                if (!IsLinkMatch(link, selectorOptions.InfoAreaId, selectorOptions.LinkId)) return false;

                // The selection options copy the selector options and set the linked record as
                // uid.
                var optionsMask = new RecordSelectorSelectOptions(selectorOptions) { Uid = (RecordUid)link };
                SearchSelectorResult result = searchService.CreateSelection(optionsMask);

                // The value is taken only when the selection returns the descriptor's field name.
                if (result != null && result.Fields.ContainsKey(descriptor.Name))
                {
                    descriptor.Value = result.Fields[descriptor.Name].ToString();
                }

                return true;
            }

            /// <summary>
            /// Null or invalid links never match.
            /// </summary>
            private static bool IsLinkMatch(LinkRecordUid link, string infoAreaId, int linkId)
            {
                return link != null && link.IsValid && link.InfoAreaId == infoAreaId && link.LinkId == linkId;
            }

            /// <summary>
            /// A field counts as linked when its info area is neither the root's info area nor its
            /// base.
            /// </summary>
            private bool IsLinked(FieldDescriptor descriptor)
            {
                string rootInfoAreaId = _expandView.Items["Root"].InfoAreaId;
                string fieldInfoAreaId = descriptor.FieldInfo.InfoAreaId;

                // Expects the view to hold a "Root" item.
                return !rootInfoAreaId.EqualsInfoAreaIdOrBase(fieldInfoAreaId);
            }

            #endregion

            #region Participants

            /// <summary>
            /// Builds a link participants panel and puts representative participants at the front
            /// of its list.
            /// </summary>
            private IExpandPanel BuildParticipantsPanel(Configuration.Contracts.FieldPanel panel)
            {
                // The cast holds because BuildLinkParticipantsPanel returns either this type or
                // null.
                var linksPanel = (ExpandLinkParticipantsPanel)BuildLinkParticipantsPanel(panel);
                // A null panel (a record that is neither valid nor new) skips the representative
                // participants.
                if (linksPanel != null)
                    linksPanel.Participants.InsertRange(0, BuildRepParticipants(panel));

                return linksPanel;
            }

            /// <summary>
            /// Collects the participant views of every field in the panel, using the root business
            /// object for each field.
            /// </summary>
            private IEnumerable<Meetings.MeetingParticipantView> BuildRepParticipants(Configuration.Contracts.FieldPanel panel)
            {
                // A separate FieldFactoryContext is used here rather than this builder as the
                // factory context.
                var context = new FieldFactoryContext(_services);

                foreach (Configuration.Contracts.FieldInfo filed in panel.Fields)
                {
                    FieldDescriptor descriptor = context.CreateDescriptor(_businessObject, filed, panel);
                    // The cast assumes each field's editor value is a participants value; any
                    // other value makes the cast throw.
                    var fieldValue = (ParticipantsFieldValue)FieldsFactory.CreateEditorValue(context, descriptor);
                    foreach (Meetings.MeetingParticipantView view in fieldValue.Participants)
                        yield return view;
                }
            }

            /// <summary>
            /// Builds a field panel for representative participants, using the field group found
            /// through the panel type.
            /// </summary>
            private IExpandPanel BuildRepParticipantsPanel(Configuration.Contracts.FieldPanel panel)
            {
                string fieldGroupName = GetParticipantsFieldGroupName(panel);
                // Sets the group name on the panel before the fields are built.
                panel.SetAttribute("ParticipantsFieldGroupName", fieldGroupName);

                ExpandFieldPanel fieldPanel = BuildFieldPanel(panel);
                // An empty or missing panel is returned as is, without moving any label.
                if (fieldPanel == null || fieldPanel.Items.Count == 0) return fieldPanel;

                // The panel title for the REP_PARTICIPANT_PANEL comes from the label field.
                // Move the value to the panel title.
                if (fieldPanel.Title == null) fieldPanel.Title = fieldPanel.Items[0].Label;
                // The first field's label is cleared even when the panel already had a title, so
                // it is never shown twice.
                fieldPanel.Items[0].Label = null;

                return fieldPanel;
            }

            /// <summary>
            /// Builds the link participants panel with its participants and add actions.
            /// </summary>
            private IExpandPanel BuildLinkParticipantsPanel(Configuration.Contracts.FieldPanel panel)
            {
                RecordUid uid = _businessObject.Uid;
                // Records that are neither saved nor new have no participants, so the panel is
                // left out.
                if (!uid.IsValid && !uid.IsNew) return null;

                string fieldGroupName = GetParticipantsFieldGroupName(panel);
                // A null field group name is passed as is.
                var participants = _services.Get<IMeetingsService>().CreateLinkParticipants(uid, fieldGroupName).ToList();

                return new ExpandLinkParticipantsPanel
                {
                    Title = panel.Label.GetText(),
                    ParentUid = uid,
                    FieldGroupName = fieldGroupName,
                    Participants = participants,
                    AddActions = BuildAddActionItems(panel).ToList()
                };
            }

            /// <summary>
            /// Returns null when no search-and-list unit exists for the name taken from the panel
            /// type.
            /// </summary>
            private string GetParticipantsFieldGroupName(Configuration.Contracts.FieldPanel panel)
            {
                // The unit name is taken from the panel type with Postfix("_").
                string searchListName = panel.Type.Postfix("_");
                Configuration.Contracts.SearchAndList searchList = _services.Get<IUnitFactory>().GetSearchAndList(searchListName);
                if (searchList == null) return null;

                return searchList.FieldGroupName;
            }

            /// <summary>
            /// Turns each field selector into an add button that opens in a popup.
            /// </summary>
            private IEnumerable<ActionItem> BuildAddActionItems(Configuration.Contracts.FieldPanel panel)
            {
                foreach (Configuration.Contracts.FieldInfo field in panel.Fields)
                {
                    FieldDescriptor descriptor = BuildFieldDescriptor(field, panel);
                    ActionItem selector = this.CreateEditorSelector(descriptor);
                    if (selector != null)
                    {
                        // The selector's action is changed to target "_popup" and get a plus
                        // image.
                        selector.Image = "plus";
                        selector.Action.Target = "_popup";
                        yield return selector;
                    }
                }
            }

            #endregion

            #region Children Panel

            /// <summary>
            /// Builds a search-result action for child records, shown as a panel in read mode on
            /// saved records.
            /// </summary>
            private IExpandPanel BuildChildrenPanel(Configuration.Contracts.FieldPanel panel)
            {
                // An unsaved record has no children to search for.
                if (!_businessObject.Uid.IsValid) return null;

                // not show on New Forms
                if (Mode != ExpandMode.Read) return null;

                // The argument comes from the panel type through Postfix("_").
                string argument = panel.Type.Postfix("_");

                // Search argument can be INFOAREA_LIMIT (CHILDREN_#LIMIT) or TAB_CHILD1_LIMIT (CHILDREN_TAB_CHILD1_LIMIT)
                string[] parts = argument.Split("_");
                string unitName = parts[0];
                int childLink = -1;
                // A "#" in the unit name carries a link id. Trace with argument "Name#3_50": parts
                // are ["Name#3","50"], unitName becomes "Name", childLink 3, and maxRows 50.
                // Without "#" childLink stays -1.
                if (unitName.Contains("#"))
                {
                    string[] predecessorParts = unitName.Split("#");
                    unitName = predecessorParts[0];
                    childLink = predecessorParts[1].TryParseInt32(-1);
                }

                IUnitFactory unitFactory = _services.Get<IUnitFactory>();

                // The searchOptions name, infoAreaId and fieldGroupName.
                Configuration.Contracts.SearchAndList searchAndList = unitFactory.GetSearchAndList(unitName);
                // Without a search-and-list unit, the unit name itself is used as the field group
                // name.
                var fieldGroupName = searchAndList != null ? searchAndList.FieldGroupName : unitName;
                string infoAreaId = null;
                // The info area comes from the search-and-list unit first, else from the list
                // field control of the field group; both can fail, leaving it null.
                if (searchAndList != null && !String.IsNullOrEmpty(searchAndList.InfoAreaId))
                {
                    infoAreaId = searchAndList.InfoAreaId;
                }
                else if (!String.IsNullOrEmpty(fieldGroupName))
                {
                    Configuration.Contracts.FieldControl fieldControl = unitFactory.GetFieldControl(fieldGroupName, Configuration.Contracts.FieldControlType.List);
                    if (fieldControl != null) infoAreaId = fieldControl.InfoAreaId;
                }

                // Get readinfoarea rights
                if (infoAreaId != null)
                {
                    IInfoAreaService infoAreaService = _services.GetInfoAreaService(infoAreaId);
                    // Requires every bit of RightRead. A null info area or no info area service
                    // skips the check.
                    if (infoAreaService != null && (infoAreaService.Schema.Rights & RightsFlags.RightRead) != RightsFlags.RightRead) return null;                 
                }

                // A missing or non-numeric row limit becomes -1.
                int maxRows = parts.Length > 1 ? parts[1].TryParseInt32(-1) : -1;
                var searchOptions = new SearchOptions
                {
                    Name = unitName,
                    InfoAreaId = infoAreaId,
                    MaxRows = maxRows,
                    Link = new LinkRecordUid(_businessObject.Uid, childLink),
                    FieldGroupName = fieldGroupName,
                    Label = panel.Label?.Text
                };
                // The search link points from the current record with the parsed link id, -1 when
                // none was given.
                return new ExpandChildrenPanel { Action = searchOptions.ToAction("search/result") };
            }

            #endregion

            #region Insight Board Panel

            /// <summary>
            /// Builds a tiles panel named by the panel type, but only in read mode and not for
            /// details-only requests.
            /// </summary>
            private IExpandPanel BuildInsightBoardPanel(Configuration.Contracts.FieldPanel panel)
            {
                // Do not include Insight Board panel for overview and details
                if (Mode != ExpandMode.Read || IncludeDetails && !IncludeOverview) return null;

                string tilesName = panel.Type.Postfix("_");
                // An empty tiles name means nothing to show.
                if (String.IsNullOrEmpty(tilesName)) return null;

                return new ExpandTilePanel { Tiles = _services.Get<ITilesService>().GetTiles(new TilesOptions { Name = tilesName }) };
            }

            #endregion

            #endregion
        }

        /// <summary>
        /// Create, update and delete expandview record
        /// </summary>
        private class SaveCommand : ICommand<ExpandSaveResult>
        {
            /// <summary>
            /// Same locator as the outer service; it also builds a New-mode model for validation.
            /// </summary>
            private readonly IServiceLocator _services;
            /// <summary>
            /// Carries the uid, posted fields, links and child save models.
            /// </summary>
            private readonly ExpandSave _options;

            /// <summary>
            /// Shared by OnPreSave, the write and OnPostSave, so savers see the same business
            /// object and links.
            /// </summary>
            private class Context : IRecordSaverContext
            {
                public IBusinessObject BusinessObject { get; set; }
                public IList<IBusinessObjectLink> Links { get; set; }
                public IList<ISaveModel> SaveModels { get; set; }
            }

            /// <summary>
            /// Null checks happen here, so Execute can use both fields without checks.
            /// </summary>
            public SaveCommand([NotNull] IServiceLocator services, [NotNull] ExpandSave options)
            {
                if (services == null) throw new ArgumentNullException("services");
                if (options == null) throw new ArgumentNullException("options");

                _services = services;
                _options = options;
            }

            /// <summary>
            /// Validates the uid, builds the business object, runs pre-savers, inserts or updates,
            /// runs post-savers and commits, all in one transaction.
            /// </summary>
            public ExpandSaveResult Execute()
            {
                // A missing uid is rejected before any work starts.
                if (!_options.Uid.HasValue) throw new InvalidOperationException("Failed to save record! No uid has been specified.");

                RecordUid uid = _options.Uid.Value;
                // New uids are allowed even though they are not valid ones.
                if (!uid.IsNew && !uid.IsValid) throw new InvalidOperationException("Failed to save record! Invalid uid.");

                IInfoAreaService infoAreaService = _services.GetInfoAreaService(uid.InfoAreaId);

                // Commit is called only after post-save finishes; an exception before it leaves
                // the using block without committing.
                using (ITransaction transaction = _services.Get<update.Crm.Contracts.Services.ITransactionService>().BeginTransaction(false, TransactionFlags.None))
                {
                    // Build BO & insert/update
                    var context = new Context { BusinessObject = BuildBusinessObject(uid), Links = BuildLinks(), SaveModels = _options.Children };

                    // Required fields are checked only for new records and only when an operation
                    // is active.
                    if (uid.IsNew && Operation.IsInitialized && Operation.Current != null)
                    {
                        Expand.Expand model = Model(_options, ExpandMode.New);
                        if (model != null)
                        {
                            ValidateMustFields(model);
                        }
                    }
                    // Pre-savers run after validation and before the record is written.
                    OnPreSave(context);

                    // New records are inserted and existing ones updated, with the same links
                    // passed either way.
                    if (uid.IsNew)
                        infoAreaService.New(context.BusinessObject, context.Links);
                    else
                        infoAreaService.Update(context.BusinessObject, context.Links);

                    // Post-savers run after the write, inside the same transaction.
                    OnPostSave(context);

                    // The transaction is committed only after every step above has succeeded.
                    transaction.Commit();

                    return new ExpandSaveResult
                    {
                        BusinessObject = context.BusinessObject
                    };
                }
            }

            /// <summary>
            /// Builds an expand model for validation. The builder's IncludeEmptyFields stays false
            /// here; New-mode panels go through BuildFieldPanelForEdit, which does not read that
            /// flag.
            /// </summary>
            private Expand.Expand Model(ExpandOptions options, ExpandMode mode, bool includeDetails = false, bool includeOverview = false, bool includeOverviewOrDetails = false, bool includeQuickActions = true)
            {
                if (options == null) throw new ArgumentNullException("options");
                if (mode != ExpandMode.New)
                {
                    if (!options.Uid.HasValue || !options.Uid.Value.IsValid) throw new InvalidOperationException("Failed to view record! Invalid Uid!");
                }

                // ExpandSave is passed as ExpandOptions, so the builder may change its Uid and
                // Name during Execute.
                return new ExpandBuilder(_services, options)
                {
                    Mode = mode,
                    IncludeDetails = includeDetails || mode == ExpandMode.New || mode == ExpandMode.Edit,
                    IncludeOverview = includeOverview,
                    IncludeOverviewOrDetails = includeOverviewOrDetails,
                    IncludeQuickActions = includeQuickActions
                }.Execute();
            }

            /// <summary>
            /// Throws a business exception for the first required field whose posted key is
            /// missing.
            /// </summary>
            private void ValidateMustFields(Expand.Expand model)
            {
                if (model.Details.Panels == null) return;
                foreach (IExpandPanel panel in model.Details.Panels)
                {
                    if (panel != null && panel is ExpandFieldPanel)
                    {
                        var fieldPanel = (ExpandFieldPanel)panel;
                        if (fieldPanel.Items != null)
                        {
                            foreach (Field field in fieldPanel.Items)
                            {
                                if (field != null && field is Field)
                                {
                                    Field fieldInfo = field;
                                    if (fieldInfo.Style.IsMust && fieldInfo.ValueName != null)
                                    {
                                        // Takes the text between the brackets: "fields[Root/5]"
                                        // becomes "Root/5", the same key format the posted Fields
                                        // dictionary uses.
                                        string key = fieldInfo.ValueName.Split('[', ']')[1];
                                        // A missing key fails; an empty value for a present key
                                        // passes.
                                        if (!_options.Fields.ContainsKey(key))
                                            throw new BusinessLogicException(Configuration.Texts.Current.TXT_error_validate_0 + fieldInfo.Label);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Each child save model goes to the saver for its type before the write; a null list
            /// does nothing.
            /// </summary>
            private void OnPreSave(IRecordSaverContext context)
            {
                foreach (ISaveModel model in context.SaveModels.ToEmptyIfNull())
                    RecordSaver.Get(_services, model.Type).PreSave(context, model);
            }

            /// <summary>
            /// Same dispatch as OnPreSave, run after the record is written.
            /// </summary>
            private void OnPostSave(IRecordSaverContext context)
            {
                foreach (ISaveModel model in context.SaveModels.ToEmptyIfNull())
                    RecordSaver.Get(_services, model.Type).PostSave(context, model);
            }

            /// <summary>
            /// Converts the posted links; the result may be null.
            /// </summary>
            private IList<IBusinessObjectLink> BuildLinks()
            {
                return _options.Links.ToEmptyIfNull().Select(l => l.AsLink()).ToListOrNull();
            }

            /// <summary>
            /// Builds a new business object for the uid and sets only root fields from the posted
            /// values.
            /// </summary>
            private IBusinessObject BuildBusinessObject(RecordUid uid)
            {
                // Catalog values are encoded as ids, which fits the codes set by SetCatalogValue.
                var bo = new BusinessObject(_services, uid) { CatalogValueEncoding = CatalogValueEncoding.Id };

                IInfoAreaSchema infoAreaSchema = bo.InfoArea.Schema;

                foreach (KeyValuePair<string, string> item in _options.Fields.ToEmptyIfNull())
                {
                    string val = item.Value;
                    FieldKey key = FieldKey.Parse(item.Key);

                    // Keys without an alias or with "Root" set root fields; keys for other aliases
                    // are ignored.
                    if (String.IsNullOrEmpty(key.Alias) || key.Alias == "Root")
                    {
                        // Do not map sub business objects (links, etc.)
                        int fieldId = key.FieldId;
                        IFieldSchema fieldSchema = infoAreaSchema[fieldId];

                        // Catalog fields are checked first; other fields are converted by their
                        // data type, and strings go in as they are.
                        if (fieldSchema.IsCatalog())
                        {
                            SetCatalogValue(fieldSchema, bo, fieldId, val);
                        }
                        else if (fieldSchema.DataType == FieldDataType.DateTime)
                        {
                            SetDateValue(bo, fieldId, val);
                        }
                        else if (fieldSchema.DataType == FieldDataType.Time)
                        {
                            SetTimeValue(bo, fieldId, val);
                        }
                        else if (fieldSchema.DataType == FieldDataType.Boolean)
                        {
                            // An empty value counts as false. Otherwise Boolean.Parse accepts only
                            // "True" or "False" (any case) and throws on anything else.
                            bo.Set(fieldId, !String.IsNullOrEmpty(val) && Boolean.Parse(val));
                        }
                        else
                        {
                            bo.Set(fieldId, val);
                        }
                    }
                }

                return bo;
            }

            /// <summary>
            /// ISO hh:mm:ss values are parsed directly, and anything else goes through the
            /// session's type converter.
            /// </summary>
            private static void SetTimeValue(IBusinessObject bo, int fieldId, string value)
            {
                TimeSpan time = value.IsIsoHms() ? value.FromIsoHms() : bo.Session.TypeConverter.ToTime(value);
                bo.Set(fieldId, time);
            }

            /// <summary>
            /// ISO yyyy-mm-dd values are parsed directly, and anything else through the session's
            /// converter.
            /// </summary>
            private static void SetDateValue(IBusinessObject bo, int fieldId, string value)
            {
                // Date Formatting-ISO (iPhone).
                // Don't rely on system setting dd:mm:yyyy for millennium!
                DateTime dateTime = value.IsIsoYmd() ? value.FromIsoYmd() : bo.Session.TypeConverter.ToDateTime(value);
                bo.Set(fieldId, dateTime);
            }

            /// <summary>
            /// Parses the posted catalog value into a code and an optional parent code.
            /// </summary>
            private static void SetCatalogValue(IFieldSchema schema, IBusinessObject bo, int fieldId, string value)
            {
                // Save the parent.
                CatalogValueUid catalogValueUid = CatalogValueUid.Parse(value);
                // The parent code is written only when the field has a parent catalog and the
                // parsed parent code is not negative.
                if (schema.HasParentCatalog() && catalogValueUid.ParentCode >= 0)
                {
                    bo.Set(schema.CatalogParentFieldId, catalogValueUid.ParentCode);
                }

                // The field itself gets the catalog code.
                bo.Set(fieldId, catalogValueUid.Code);
            }
        }
        #endregion

        /// <summary>
        /// Modes used for the rights lookup in _modeRights and to choose between read and edit
        /// building.
        /// </summary>
        private enum ExpandMode
        {
            Read = 0,
            Edit = 1,
            New = 2
        }
    }
}
