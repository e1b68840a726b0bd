/*
 * Fetches configuration units (buttons, expands, headers, images, menu items, filters, quick
 * searches, search-and-list and table captions) from the session's unit services and rewrites them
 * for the mobile client. Each public getter looks a unit up, passes it through a type-specific Map
 * overload and, for headers and menu items, applies a rights filter afterwards. Actions are
 * rewritten by Map(Action): argument names are camel-cased, the CRM target is looked up in a
 * case-insensitive table of mapper delegates that set a mobile target and rename or drop
 * arguments, and values from the current action scope are then filled in. The Map overloads edit
 * the returned unit objects in place and hand back the same instance, or null when an action has
 * no mobile equivalent.
 */
#define CODE_ANALYSIS

namespace update.Mobile.Configuration {
  using System;
  using System.Collections.Generic;
  using System.Text;
  using System.Text.RegularExpressions;
  using System.Linq;
  using update.Configuration.Contracts;
  using update.Configuration.Contracts.Services;
  using update.Configuration.Extensions;
  using update.Crm.Configuration;
  using update.Crm.Contracts;
  using update.Crm.Contracts.InfoAreaServices;
  using update.Crm.Contracts.Schema;
  using update.Crm.Extensions;
  using update.Lib.Contracts;
  using update.Lib.Contracts.Annotations;
  using update.Lib.Contracts.Collections;
  using update.Lib.Contracts.Services;
  using update.Lib.Extensions;
  using update.Mobile.Configuration;
  using Action = update.Configuration.Contracts.Action;

  /// <summary>
  /// Exported as the IUnitFactory of the scope named in the attribute; several mappers below
  /// resolve an IUnitFactory through the service locator to look up filters and menu items.
  /// </summary>
  [Export(typeof(IUnitFactory), Scope = "update/Session/CrmBase")]
  internal sealed class UnitFactory : IUnitFactory {
    /// <summary>
    /// Used at call time to reach the configuration session, the database schema and info area
    /// services, and handed to every mapper delegate.
    /// </summary>
    private readonly IServiceLocator _services;

    /// <summary>
    /// Receives the action to rewrite and returns it, a different action, or null when the action
    /// is not supported on mobile.
    /// </summary>
    private delegate Action ActionMapper(IServiceLocator services, Action unit);

    /// <summary>
    /// Receives the configured label and the action before it is mapped, and returns the label to
    /// show.
    /// </summary>
    private delegate TextEntry MenuLabelMapper(IServiceLocator services, TextEntry label, Action action);

    [CanBeNull]
    private Action Map(Action action) {
      // ReSharper disable AssignNullToNotNullAttribute
      if (action == null) {
        return null;
      }
      // Names are camel-cased before the target lookup; the rename and drop tables below compare
      // ignoring case, so their keys still match the camel-cased names.
      MapArgumentNamesToCamelCase(action);
      ActionMapper mapper;
      // Targets with no mapper keep their target unchanged and only get camel-cased argument
      // names.
      if (_actionMappers.TryGetValue(action.Target, out mapper)) {
        action = mapper(_services, action);
      }
      // ReSharper restore AssignNullToNotNullAttribute

      // apply action scope arguments
      var actionScope = ActionScope.Current;
      // A mapper may return null for an unsupported action; in that case no scope values are
      // applied and null is returned.
      if (actionScope != null && action != null) {
        // Argument values are complemented through a lookup delegate over the current
        // ActionScope's TryGet.
        action.ComplementArgumentValues(new NamedValueProvider<object>(actionScope.TryGet<object>));
      }
      return action;
    }

    /// <summary>
    /// Renames Name and Name2 of each argument in place; null names are left alone and an action
    /// without arguments is a no-op.
    /// </summary>
    private static void MapArgumentNamesToCamelCase(Action unit) {
      if (unit.Arguments == null) {
        return;
      }
      foreach (var argument in unit.Arguments) {
        if (argument.Name != null) {
          argument.Name = argument.Name.ToCamelCase();
        }
        if (argument.Name2 != null) {
          argument.Name2 = argument.Name2.ToCamelCase();
        }
      }
    }

    /// <summary>
    /// Returns null for null input; otherwise the lazy ArgumentsMapper sequence is materialised
    /// here, so the renames happen during this call.
    /// </summary>
    private static ActionArgument[] MapArguments(IEnumerable<ActionArgument> arguments, IDictionary<string, string> map, ISet<string> unsupported) {
      if (arguments == null) {
        return null;
      }
      return ArgumentsMapper(arguments, map, unsupported).ToArrayOrNull();
    }

    /// <summary>
    /// Skips arguments whose name is in the unsupported set, renames the rest through the map and
    /// yields them, editing the ActionArgument objects themselves. For example, with the search
    /// tables "ScanMode" is dropped, "MaxResults" becomes "maxRows" and an unlisted name passes
    /// through unchanged.
    /// </summary>
    private static IEnumerable<ActionArgument> ArgumentsMapper(IEnumerable<ActionArgument> arguments, IDictionary<string, string> map, ISet<string> unsupported) {
      foreach (var arg in arguments) {
        if (unsupported.Contains(arg.Name)) {
          continue;
        }
        string newName;
        if (map.TryGetValue(arg.Name, out newName)) {
          arg.Name = newName;
        }
        yield return arg;
      }
    }
    
    /// <summary>
    /// Used for "RecordListView" targets and as the fallback of InsightBoardItemMapper; names are
    /// camel-cased again after renaming.
    /// </summary>
    private static Action SearchActionMapper(IServiceLocator services, Action unit) {
      unit.Target = "search";

      if (unit.Arguments != null) {
        unit.Arguments = MapArguments(unit.Arguments, _mappedSearchArguments, _unsupportedSearchArguments);
        MapArgumentNamesToCamelCase(unit);
      }
      return unit;
    }

    /// <summary>
    /// Turns a calendar into a search over the info area: it renames arguments like a search, drops
    /// the calendar-only arguments, points "filter" at a mobile calendar filter when one exists and
    /// adds "sortFields" built from the info area's start date and time fields.
    /// </summary>
    private static Action CalendarActionMapper(IServiceLocator services, Action unit) {
      unit.Target = "search";

      // retrieve the SortSequence
      var sortSequenceArg = unit.Arguments?.FirstOrDefault(a => a.Name == "sortSequence");
      unit.Arguments = MapArguments(unit.Arguments, _mappedSearchArguments, _unsupportedCalendarViewArguments);
      var additionalArgs = new List<ActionArgument>();

      // "infoAreaId" is the renamed form of "InfoArea" from _mappedSearchArguments.
      var infoAreaIdArg = unit.Arguments?.FirstOrDefault(a => a.Name == "infoAreaId");
      string infoAreaId = infoAreaIdArg?.Value;
      // For an info area id X, the filter name becomes "X.CalendarView.Mobile".
      if (infoAreaId != null) {
        // "Filter<viewName>" => "InfoArea.CalendarView.Mobile"
        var filterName = infoAreaId + ".CalendarView.Mobile";
        // The filter argument is only set when such a filter exists in configuration; an existing
        // "filter" argument is overwritten, otherwise a new one is queued.
        if (services.Get<IUnitFactory>().GetFilter(filterName) != null) {
          // unit.Arguments is non-null here because infoAreaIdArg was found in it.
          var filterArg = unit.Arguments.FirstOrDefault(a => a.Name == "filter");
          if (filterArg != null) {
            filterArg.Value = filterName;
          }
          else {
            // Queued in additionalArgs rather than added immediately, because Arguments is an
            // array; it is appended further down.
            filterArg = new ActionArgument {Direction = ActionArgumentDirection.In, Name = "filter", Value = filterName};
            additionalArgs.Add(filterArg);
          }
        }
        // Info areas that are not IDateTimeIntervalInfoArea get no sortFields argument.
        var intervalInfoArea = services.GetInfoAreaService(infoAreaId) as IDateTimeIntervalInfoArea;
        if (intervalInfoArea != null) {
          // The sort order defaults to "ASC" when no sortSequence argument was configured.
          additionalArgs.Add(new ActionArgument {Name = "sortFields", Direction = ActionArgumentDirection.In, Value = GetCalendarSortFields(intervalInfoArea, sortSequenceArg != null ? sortSequenceArg.Value : "ASC")});
        }
      }
      // Additional arguments go after the existing ones; when nothing was added, the mapped array
      // is kept as it is.
      if (additionalArgs.Count > 0) {
        List<ActionArgument> arguments = new List<ActionArgument>();
        arguments.AddRange(unit.Arguments);
        arguments.AddRange(additionalArgs);
        unit.Arguments = arguments.ToArrayOrNull();
      }
      MapArgumentNamesToCamelCase(unit);
      return unit;
    }

    /// <summary>
    /// Builds two sort clauses on the root record that share one direction. With start date field
    /// id d, start time field id t and order "DESC", the result is "Root,d,DESC;Root,t,DESC".
    /// </summary>
    private static string GetCalendarSortFields(IDateTimeIntervalInfoArea intervalInfoArea, string sortOrder) {
      var sortFields = new StringBuilder();
      sortFields.Append("Root");
      sortFields.Append(",");
      sortFields.Append(intervalInfoArea.FieldIds.StartDateFieldId);
      sortFields.Append(",");
      sortFields.Append(sortOrder);
      sortFields.Append(";");
      sortFields.Append("Root");
      sortFields.Append(",");
      sortFields.Append(intervalInfoArea.FieldIds.StartTimeFieldId);
      sortFields.Append(",");
      sortFields.Append(sortOrder);
      return sortFields.ToString();
    }

    /// <summary>
    /// Chooses the expand target from the "mode" argument with a case-sensitive comparison: "New"
    /// gives expand/new, "NewOrEditView" drops the action, and anything else, including a missing
    /// mode, gives expand/edit.
    /// </summary>
    private static Action ExpandActionMapper(IServiceLocator services, Action unit) {
      string mode = unit.GetArgumentValueOrDefault("mode");
      if (mode == "New") {
        unit.Target = "expand/new";
      }
      else if (mode == "NewOrEditView") {
        // config with this mode should no longer be used (needs to be caught at config compile time)
        return null;
      }
      else {
        unit.Target = "expand/edit";
      }

      // "Mode" has already been read above and is dropped here; "RecordId" becomes "uid",
      // "SavedAction" becomes "actionAfterSave", and so on.
      unit.Arguments = MapArguments(unit.Arguments, _mappedExpandArguments, _unsupportedExpandArguments);
      return unit;
    }

    /// <summary>
    /// Opens a record as a plain "expand", renaming RecordId and ConfigName and dropping
    /// SyncParentInfoAreaIds.
    /// </summary>
    private static Action RecordViewActionMapper(IServiceLocator services, Action unit) {
      unit.Target = "expand";
      unit.Arguments = MapArguments(unit.Arguments, _mappedRecordViewArguments, _unsupportedRecordViewArguments);
      return unit;
    }

    /// <summary>
    /// Dispatches on the "action" argument, ignoring case. A null or unlisted value keeps the
    /// "OrganizerAction" target and only re-camel-cases the names.
    /// </summary>
    private static Action OrganizerActionMapper(IServiceLocator services, Action unit) {
      string organizerAction = unit.GetArgumentValueOrDefault("action");
      if (string.Compare(organizerAction, "switchToEdit", StringComparison.OrdinalIgnoreCase) == 0) {
        unit.Target = "expand/edit";
        // Adds a Uid-typed "uid" argument whose value is the text "uid".
        unit.ExtendArguments(new ActionArgument {Direction = ActionArgumentDirection.In, Type = ActionArgumentType.Uid, Name = "uid", Value = "uid"});
        // The consumed "action" argument is removed so it is not passed on to the expand target.
        unit.RemoveArgument("action");
      }
      else if (string.Compare(organizerAction, "toggleFavorite", StringComparison.OrdinalIgnoreCase) == 0) {
        return null; // action not supported!
      }
      else if (string.Compare(organizerAction, "deleteRecord", StringComparison.OrdinalIgnoreCase) == 0) {
        unit.Target = "expand/delete";
        // older configurations provide "actionAfterSave" instead
        unit.ExtendArguments(
          new ActionArgument {Direction = ActionArgumentDirection.In, Type = ActionArgumentType.Uid, Name = "uid", Value = "uid"},
          new ActionArgument {Direction = ActionArgumentDirection.In, Type = ActionArgumentType.Text, Name = "actionAfterDelete", Value = unit.GetArgumentValueOrDefault("actionAfterDelete")?? unit.GetArgumentValueOrDefault("actionAfterSave")});
        unit.RemoveArgument("action");
      }
      // Camel-cases the names again, which now includes any arguments added above.
      MapArgumentNamesToCamelCase(unit);
      return unit;
    }

    /// <summary>
    /// Retargets to "tiles", turns "menuName" into "name", and drops "param1" and "recordId".
    /// </summary>
    private static Action InsightBoardMapper(IServiceLocator services, Action unit) {
      unit.Target = "tiles"; // uses the standard configuration service
      string myname = unit.GetArgumentValueOrDefault("menuName");
      if (myname != null) {
        unit.ExtendArguments(new ActionArgument { Direction = ActionArgumentDirection.In, Type = ActionArgumentType.Text, Name = "name", Value = myname });
        unit.RemoveArgument("menuName");
      }
      unit.RemoveArgument("param1");
      unit.RemoveArgument("recordId");
      return unit;
    }

    /// <summary>
    /// When a "contextMenu" argument names an existing menu item, that item's action replaces the
    /// tile's own action. Otherwise the tile is stripped of its menu-specific arguments and treated
    /// as a search.
    /// </summary>
    private static Action InsightBoardItemMapper(IServiceLocator services, Action unit) {
      MenuItem menu;
      // if a menu name is defined via ContexMenu then lookup the menu and return that actions
      if (TryGetInsightBoardItemContextMenu(services, unit, out menu)) {
        // make sure to apply the parent's attributes filters
        foreach (var attribute in _supportedTileArguments) {
          // Only non-empty values of size, width, height and color are copied onto the context
          // menu's action.
          string attValue = unit.GetArgumentValueOrDefault(attribute);
          if (!string.IsNullOrEmpty(attValue)) {
            menu.Action.SetArgumentValue(attribute, attValue);
          }
        }
        return menu.Action;
      }

      unit.RemoveArgument("contextMenu");
      unit.RemoveArgument("requestOption");
      unit = SearchActionMapper(services, unit);
      return unit;
    }

    /// <summary>
    /// Only fills in a missing label; a configured label is always returned as given.
    /// </summary>
    private static TextEntry InsightBoardItemLabelMapper(IServiceLocator services, TextEntry label, Action action) {
      if (label == null) {
        MenuItem menu;
        if (TryGetInsightBoardItemContextMenu(services, action, out menu)) {
          return menu.Label;
        }
      }
      return label;
    }

    /// <summary>
    /// Returns false when there is no "contextMenu" argument or the located factory's GetMenuItem
    /// finds nothing for that name.
    /// </summary>
    private static bool TryGetInsightBoardItemContextMenu(IServiceLocator services, Action action, out MenuItem menuItem) {
      string menuName = action.GetArgumentValueOrDefault("contextMenu");
      menuItem = menuName != null ? services.Get<IUnitFactory>().GetMenuItem(menuName) : null;
      return menuItem != null;
    }

    /// <summary>
    /// Shows the recently used list. The page size is taken from "maxNumberHistoryRecords", and
    /// "HeaderName" is removed.
    /// </summary>
    private static Action HistoryListViewMapper(IServiceLocator services, Action unit) {
      unit.Target = "RecentlyUsed";
      var maxNumberHistoryRecords = unit.GetArgumentValueOrDefault("maxNumberHistoryRecords");
      unit.SetArgumentValue("pageSize", maxNumberHistoryRecords);
      unit.RemoveArgument("HeaderName");
      return unit;
    }

    /// <summary>
    /// This mapper and the next two only change the target; arguments pass through with the names
    /// Map(Action) has camel-cased.
    /// </summary>
    private static Action MakeCallActionMapper(IServiceLocator services, Action unit) {
      unit.Target = "action://call";
      return unit;
    }

    private static Action OpenUrlActionMapper(IServiceLocator services, Action unit) {
      unit.Target = "action://openurl";
      return unit;
    }

    private static Action MapActionMapper(IServiceLocator services, Action unit) {
      unit.Target = "action://openmap";
      return unit;
    }

    public Button GetButton(string name) {
      // An empty name makes GetUnit return null, and Map then returns null as well.
      return Map(GetUnit<IButtonService, Button>(name));
    }

    /// <summary>
    /// When a button has a menu, only the menu's action is mapped and the button's own Action is
    /// left as configured; otherwise Action is mapped.
    /// </summary>
    private Button Map(Button unit) {
      if (unit == null) {
        return null;
      }
      unit.Label = Map(unit.Label);
      unit.HelpText = Map(unit.HelpText);
      if (unit.Menu != null) {
        unit.Menu.Action = Map(unit.Menu.Action);
      }
      else {
        unit.Action = Map(unit.Action);
      }
      unit.Image = Map(unit.Image);

      return unit;
    }

    public UnitFactory([NotNull] IServiceLocator services) {
      if (services == null) {
        throw new ArgumentNullException("services");
      }
      _services = services;
    }

    /// <summary>
    /// Goes through the session's IConfigurationSession on every call rather than caching the
    /// service.
    /// </summary>
    private TService GetUnitService<TService>() where TService : IUnitService {
      return _services.Get<IConfigurationSession>().GetUnitService<TService>();
    }

    /// <summary>
    /// Keys are CRM target names compared ignoring case; a target not listed here keeps its value.
    /// </summary>
    private static readonly IDictionary<string, ActionMapper> _actionMappers = new Dictionary<string, ActionMapper>(StringComparer.OrdinalIgnoreCase) {
      {"RecordListView", SearchActionMapper},
      {"EditView", ExpandActionMapper},
      {"MakeCall", MakeCallActionMapper},
      {"RecordView", RecordViewActionMapper},
      {"OrganizerAction", OrganizerActionMapper},
      {"InsightBoard", InsightBoardMapper},
      {"InsightBoardItem", InsightBoardItemMapper},
      {"HistoryListView", HistoryListViewMapper},
      {"Action:openUrl", OpenUrlActionMapper},
      {"OpenMap", MapActionMapper},
      {"CalendarView", CalendarActionMapper}
    };

    /// <summary>
    /// Consulted in Map(MenuItem) before the action is mapped, so the keys are the CRM targets and
    /// not the rewritten ones.
    /// </summary>
    private static readonly IDictionary<string, MenuLabelMapper> _menuItemLabelMappers = new Dictionary<string, MenuLabelMapper>(StringComparer.OrdinalIgnoreCase) {
      {"InsightBoardItem", InsightBoardItemLabelMapper}
    };

    /// <summary>
    /// Tile layout attributes copied from an insight board item onto the action of its context
    /// menu.
    /// </summary>
    private static readonly ISet<string> _supportedTileArguments = new HashSet<string>() { "size", "width", "height", "color"};

    #region Search Action Config Mapping

    /// <summary>
    /// Compared ignoring case, so the camel-cased argument names still match these entries.
    /// </summary>
    private static readonly ISet<string> _unsupportedSearchArguments = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
      // not needed for mobile
      "ScanMode", "Modus", "CalendarPopOverConfig", "CalendarView", "SearchOptions", "FullTextSearch", "hideOnlineOfflineButton", "SwipeDetailRecords", "SearchPageMode", "Sections",
      // these used to not rely on the infoareaid, bug changed to do so
      "Filter1","Filter2","Filter3","Filter4","Filter5","AdditionalFilter","EnabledFilter"
    };

    /// <summary>
    /// Renames from CRM search argument names to mobile names; the calendar mapper uses it as well.
    /// </summary>
    private static readonly IDictionary<string, string> _mappedSearchArguments = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
      {"InfoArea", "infoAreaId"},
      {"ConfigName", "name"},
      {"FilterName", "filter"},
      {"LinkRecord", "link"},
      {"MaxResults", "maxRows"}
    };
    #endregion

    /// <summary>
    /// Includes "SortSequence", which is why CalendarActionMapper captures it before mapping.
    /// </summary>
    private static readonly ISet<string> _unsupportedCalendarViewArguments = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
      // not needed for mobile
      "DefaultViewType", "SortSequence", "FullTextSearch", "Filter1","Filter2","Filter3","Filter4","Filter5","AdditionalFilter", "SearchOptions", "CalendarPopOverConfig", "IncludeSystemCalendar", "NewAppointmentAction", "RepFilter", "RepFilterCurrentRepActive", "ShowSystemCalendarFilter", "EnabledFilter", "hideOnlineOfflineButton", "AdditionalCalendarConfigs", "SwipeDetailRecords"
    };

    #region Expand Action Config Mapping

    /// <summary>
    /// Dropped after ExpandActionMapper has used it to choose the target.
    /// </summary>
    private static readonly ISet<string> _unsupportedExpandArguments = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
      "Mode"
    };

    /// <summary>
    /// Renames from CRM edit argument names to the names the expand targets read.
    /// </summary>
    private static readonly IDictionary<string, string> _mappedExpandArguments = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
      {"InfoArea", "infoAreaId"},
      {"ConfigName", "name"},
      {"LinkRecordId", "link"},
      {"LinkRecordId2", "link2"},
      {"CopyRecordId", "copyUid"},
      {"CopySourceFieldGroupName", "copyName"},
      {"TemplateFilterName", "copyFilter"},
      {"SavedAction", "actionAfterSave"},
      {"RecordId", "uid"}
    };

    private static readonly ISet<string> _unsupportedRecordViewArguments = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {"SyncParentInfoAreaIds"};

    /// <summary>
    /// Renames for record views, which become plain "expand" actions.
    /// </summary>
    private static readonly IDictionary<string, string> _mappedRecordViewArguments = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
      {"RecordId", "uid"},
      {"ConfigName", "name"}
    };
    #endregion

    // maps CRM image names that do not exist on the mobile file system or not fit into our mergin concept to a new image or null
    private static readonly IDictionary<string, string> _imageMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
      {"menu-accounts.png", null},
      {"menu-appointments.png", null},
      {"menu-documents.png", null},
      {"menu-logout.png", null},
      {"menu-offers.png", null},
      {"menu-opportunities.png", null},
      {"menu-persons.png", null},
      {"menu-reps.png", "user"},
      {"menu-search.png", "search"},
      {"menu-dashboard.png", null},
      {"menu-synchronization.png", null},
      {"menu-feedback.png", null},
      {"add-29.png", "plus"},
      {"compose-29.png", "pencil"},
      {"appointment.png", null},
      {"company.png", null},
      {"offer.png", null},
      {"opportunity.png", null},
      {"person.png", null},
      {"representative.png", null},
      {"lsi-menu-item-master.png", null},
      {"lsi-item-master.png", null},
      {"item.png", null},
      {"ordersummary.xsl", null},
      {"add-29-dark.png", "plus"},
      {"compose-29-dark.png", "pencil"},
      {"order-taking-summary-label-bg.png", null},
      {"order-taking-summary-seperator.png", null},
      {"order-taking-summary-total-prize-bg.png", null},
      {"menu-settings.png", "wrench"},
      {"LoginLogo.png", null},
      {"participationacceptance-accepted-29.png", "ok-sign"},
      {"participationacceptance-declined-29.png", "remove-sign"},
      {"participationacceptance-notrelevant-29.png", "info-sign"},
      {"participationacceptance-open-29.png", "exclamation-sign"},
      {"participationrequirement-info-29.png", "info-sign"},
      {"participationrequirement-optional-29.png", "question-sign"},
      {"participationrequirement-required-29.png", "exclamation-sign"},
      {"crmpad-calendardashboard-panel-overlay-spring.png", null},
      {"crmpad-calendardashboard-panel-overlay-summer.png", null},
      {"crmpad-calendardashboard-panel-overlay-autumn.png", null},
      {"crmpad-calendardashboard-panel-overlay-winter.png", null}
    };

    /// <summary>
    /// Prefers a unit named "&lt;name&gt;.small" and falls back to the name itself; for "X" it
    /// first tries "X.small". An empty name returns null.
    /// </summary>
    public Expand GetExpand(string name) {
      if (string.IsNullOrEmpty(name)) {
        return null;
      }
      var detailUnitName = name + ".small";
      var expand = GetUnit<IExpandService, Expand>(detailUnitName);
      if (expand != null) {
        return GetExpand(expand);
      }
      return GetExpand(GetUnit<IExpandService, Expand>(name));
    }

    /// <summary>
    /// Expand units are returned unchanged, because their Map overload is the identity.
    /// </summary>
    public Expand GetExpand(Expand unit) {
      return Map(unit);
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "services")]
    private static Expand Map(Expand unit) {
      return unit;
    }

    /// <summary>
    /// For an empty name, returns default, which is null because TUnit is a class.
    /// </summary>
    private TUnit GetUnit<TService, TUnit>(string name) 
      where TService : IUnitService<TUnit> 
      where TUnit : UnitBase, new() {
      return !string.IsNullOrEmpty(name) ? GetUnitService<TService>().GetUnit<TUnit>(name) : default(TUnit);
    }

    /// <summary>
    /// Whitespace-only names are rejected here, while GetUnit only rejects null or empty names.
    /// </summary>
    public FieldControl GetFieldControl(string name, FieldControlType type) {
      if (string.IsNullOrWhiteSpace(name)) {
        return null;
      }
      return GetUnitService<IFieldControlService>().GetUnit(name, type);
    }

    public Header GetHeader(string name) {
      if (string.IsNullOrEmpty(name)) {
        return null;
      }
      // The header is looked up through the configuration hierarchy, mapped, and then filtered by
      // rights.
      var result = Map(GetUnitService<IHeaderService>().GetHeaderByFullName(name, UnitLookupOptions.ConfigurationHierarchy));
      ApplyRightsFilter(result);
      return result;
    }

    /// <summary>
    /// Buttons are mapped in place within the existing array, and null entries stay where they are;
    /// null info area entries are removed.
    /// </summary>
    private Header Map(Header unit) {
      if (unit == null)
        return null;
      unit.Text = Map(unit.Text);
      if (unit.Buttons != null) {
        for (var i = 0; i < unit.Buttons.Length; i++) {
          var button = unit.Buttons[i];
          if (button != null) {
            unit.Buttons[i] = Map(button);
          }
        }
      }
      if (unit.InfoAreas != null && unit.InfoAreas.Length != 0) {
        unit.InfoAreas = unit.InfoAreas.Where(mappedInfoArea => mappedInfoArea != null).ToArrayOrNull();
      }
      return unit;
    }

    /// <summary>
    /// Buttons without a menu are always kept, and buttons with a menu are kept when MenuFilter
    /// includes that menu; info areas are kept when CanAccessInfoArea allows them.
    /// </summary>
    private void ApplyRightsFilter(Header header) {
      if (header == null) {
        return;
      }
      if (header.Buttons != null && header.Buttons.Length != 0) {
        var buttonFilter = new MenuFilter(_services);
        header.Buttons = header.Buttons.Where(button => button.Menu == null || buttonFilter.IsMenuItemToBeIncludedInMenu(button.Menu)).ToArray();
      }
      if (header.InfoAreas != null && header.InfoAreas.Length != 0) {
        header.InfoAreas = header.InfoAreas.Where(button => CanAccessInfoArea(button.InfoAreaId)).ToArray();
      }
    }

    /// <summary>
    /// Grants access when the id is empty or no database schema is registered; otherwise it
    /// requires rights other than None.
    /// </summary>
    private bool CanAccessInfoArea(string infoAreaId) {
      if (string.IsNullOrEmpty(infoAreaId)) {
        return true;
      }

      var dbSchema = _services.TryGet<IDatabaseSchema>();
      if (dbSchema == null) {
        return true;
      }
      var infoArea = dbSchema[infoAreaId];
      return infoArea.Rights != update.Crm.Core.Contracts.RightsFlags.None;
    }

    public Image GetImage(string name) {
      return Map(GetUnit<IImageService, Image>(name));
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "services")]
    private static Image Map(Image image) {
      if (image == null) {
        return null;
      }
      string newName;
      // The lookup ignores case, and unlisted names stay as they are. A null value in _imageMap
      // also leaves the filename unchanged, so "menu-search.png" becomes "search" while
      // "menu-accounts.png" stays as it is.
      if (_imageMap.TryGetValue(image.Filename, out newName) && newName != null) {
        image.Filename = newName;
      }
      return image;
    }

    public IEnumerable<LanguageSetting> GetLanguageSettings() {
      // Language settings are returned from the configuration hierarchy without any mapping.
      return GetUnitService<ILanguageSettingService>().GetUnits(UnitLookupOptions.ConfigurationHierarchy);
    }

    public MenuItem GetMenuItem(string name) {
      // Mapping comes first, so the rights filter sees the rewritten actions.
      var result = Map(GetUnit<IMenuItemService, MenuItem>(name));
      ApplyRightsFilter(result);
      return result;
    }

    private MenuItem Map(MenuItem unit) {
      if (unit == null) {
        return null;
      }

      // do we need to map the name?
      MenuLabelMapper mapper;
      // The label mapper runs before Map(Action) retargets the action, and the names are
      // camel-cased first so that its "contextMenu" lookup matches.
      if (unit.Action != null && unit.Action.Target != null && _menuItemLabelMappers.TryGetValue(unit.Action.Target, out mapper)) {
        MapArgumentNamesToCamelCase(unit.Action);
        unit.Label = mapper(_services, unit.Label, unit.Action);
      }

      unit.Image = Map(unit.Image);
      unit.Action = Map(unit.Action);
      if (unit.Children != null) {
        foreach (var child in unit.Children) {
          // Children are edited in place, so the return value of Map is not needed.
          Map(child);
        }
      }

      return unit;
    }

    /// <summary>
    /// Hides every item in the tree that MenuFilter excludes by setting Visible to 0; the menu is
    /// only optimised when at least one item was hidden.
    /// </summary>
    private void ApplyRightsFilter(MenuItem menu) {
      if (menu == null) {
        return;
      }
      var menuFilter = new MenuFilter(_services);
      var numberOfRemovedMenuItems = 0;
      foreach (var item in menu.ForAll()) {
        if (!menuFilter.IsMenuItemToBeIncludedInMenu(item)) {
          item.Visible = 0;
          numberOfRemovedMenuItems++;
        }
      }
      if (numberOfRemovedMenuItems > 0) {
        menu.Optimize(keepStructure: false);
      }
    }

    public QueryDefinition GetFilter(string name) {
      // Filters are returned without any mapping.
      return GetUnit<IFilterService, Filter>(name);
    }

    public QuickSearch GetQuickSearch(string name) {
      return Map(GetUnitService<IQuickSearchService>().GetUnit(name));
    }

    /// <summary>
    /// Each non-null entry's action is mapped; null entries are skipped.
    /// </summary>
    private QuickSearch Map(QuickSearch unit) {
      if (unit == null) {
        return null;
      }
      if (unit.Entries != null) {
        foreach (var entry in unit.Entries) {
          if (entry != null) {
            entry.Action = Map(entry.Action);
          }
        }
      }

      return unit;
    }

    /// <summary>
    /// Uses the same ".small" preference and fallback as GetExpand, but also rejects
    /// whitespace-only names.
    /// </summary>
    public SearchAndList GetSearchAndList(string name) {
      if (string.IsNullOrWhiteSpace(name)) {
        return null;
      }
      var detailUnitName = name + ".small";
      var searchAndList = GetUnit<ISearchAndListService, SearchAndList>(detailUnitName);
      if (searchAndList == null) {
        searchAndList = GetUnit<ISearchAndListService, SearchAndList>(name);
      }
      return Map(searchAndList);
    }

    /// <summary>
    /// Only the default action is mapped; the other members are returned as configured.
    /// </summary>
    private SearchAndList Map(SearchAndList unit) {
      if (unit == null) {
        return null;
      }
      unit.DefaultAction = Map(unit.DefaultAction);
      return unit;
    }

    public TableCaption GetTableCaption(TableCaption tableCaption) {
      return Map(tableCaption);
    }

    /// <summary>
    /// Matches legacy raw placeholders such as "%r3" and captures the digits.
    /// </summary>
    private static readonly Regex _legacyRawPatternRex = new Regex(@"\%r([0-9]+)", RegexOptions.Compiled);

    /// <summary>
    /// Matches raw placeholders such as "{r3}" and captures the digits.
    /// </summary>
    private static readonly Regex _rawPatternRex = new Regex(@"\{r([0-9]+)\}", RegexOptions.Compiled);

    /// <summary>
    /// Null captions are returned as null; the format text has its raw placeholders rewritten after
    /// mapping.
    /// </summary>
    private static TableCaption Map(TableCaption unit) {
      if (unit != null) {
        unit.PrefixText = Map(unit.PrefixText);
        unit.FormatText = Map(unit.FormatText);
        if (unit.FormatText != null) {
          unit.FormatText.Text = ReplaceRawPlaceholders(unit.FormatText.Text);
        }
        unit.Image = Map(unit.Image);
      }
      return unit;
    }

    /// <summary>
    /// Rewrites both placeholder styles to plain indexed placeholders; for example, "%r0 - {r1}"
    /// becomes "{0} - {1}". Null or empty input is returned unchanged.
    /// </summary>
    private static string ReplaceRawPlaceholders(string input) {
      if (string.IsNullOrEmpty(input)) {
        return input;
      }

      // first replace legacy placeholders e.g.%r0
      input = _legacyRawPatternRex.Replace(input, "{$1}");

      return _rawPatternRex.Replace(input, "{$1}");

    }

    /// <summary>
    /// The identity mapping for text entries, shared by labels, help texts, header texts and
    /// captions.
    /// </summary>
    private static TextEntry Map(TextEntry unit) {
      return unit;
    }
  }
}
