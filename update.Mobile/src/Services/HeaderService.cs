/*
 * Turns header, menu and button configuration units into mobile Header, QuickActions and
 * ActionItem models, and fills those items' placeholders at runtime. Configuration comes from the
 * IUnitFactory, which is fetched from the service locator on each access. Buttons and menu items
 * become ActionItems through the private CreateItem overloads, and hidden or group-marker buttons
 * are dropped. EvaluateItemsAndReplacePlaceholders then replaces {name} placeholders. It disables
 * items whose placeholders all resolved empty and swaps in an enabled alternate named by
 * $AlternateButton or $AlternateMenu. GetRelatedActions builds one action per header info area by
 * picking a menu item and rewriting the arguments of its Action in place.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Configuration;
using update.Mobile.Extensions;
using update.Mobile.Lib;
using update.Mobile.Models;
using Action = update.Configuration.Contracts.Action;
using Header = update.Mobile.Models.Header;


namespace update.Mobile.Services
{
  [Export(typeof(IHeaderService), Scope = "update/Session/CrmBase")]
  internal class HeaderService : IHeaderService
  {
    /// <summary>
    /// Only the locator is stored; the unit factory and search service are resolved from it when
    /// needed.
    /// </summary>
    public HeaderService([NotNull] IServiceLocator services)
    {
      if (services == null)
      {
        throw new ArgumentNullException("services");
      }

      _services = services;
    }

    /// <summary>
    /// A null container returns null instead of throwing. Otherwise Items is replaced on the same
    /// instance, which is then returned.
    /// </summary>
    public QuickActions EvaluateItemsAndReplacePlaceholders(QuickActions quickActions, IPlaceholderValueProvider valueProvider)
    {
      if (quickActions == null)
      {
        return null;
      }

      if (valueProvider == null)
      {
        throw new ArgumentNullException("valueProvider");
      }

      quickActions.Items = EvaluateItemsAndReplacePlaceholders(quickActions.Items, valueProvider);

      return quickActions;
    }

    /// <summary>
    /// The list is new, but the items in it are the original objects, changed in place. Each is
    /// first evaluated, which may disable it or give it an alternate's content, and then its action
    /// arguments are filled in. Null entries are kept as null.
    /// </summary>
    public IList<ActionItem> EvaluateItemsAndReplacePlaceholders(IList<ActionItem> items, IPlaceholderValueProvider valueProvider)
    {
      if (items == null)
      {
        return null;
      }

      var result = new List<ActionItem>();
      foreach (var item in items)
      {
        var actionItem = EvaluateItem(item, valueProvider);
								ReplaceArgumentPlaceholders(actionItem, valueProvider);

								result.Add(actionItem);
      }
      return result;
    }

    private ActionItem EvaluateItem(ActionItem item, IPlaceholderValueProvider valueProvider)
    {
      return EvaluateItem(item, valueProvider, null);
    }

    /// <summary>
    /// The text is filled first; an item is disabled if it already was or if every placeholder
    /// resolved empty. Enabled items return at once. Disabled items record their name in a set that
    /// is shared through the recursion, so a chain like A→B→A stops instead of looping. Example:
    /// "Call" with text "{Phone}" and an empty Phone is disabled; with $AlternateButton=Mail, Mail
    /// is evaluated, and if it is enabled, "Call" takes Mail's name, text, image and action.
    /// </summary>
    private ActionItem EvaluateItem(ActionItem item, IPlaceholderValueProvider valueProvider, ISet<string> alternatesVisited)
    {
      if (item == null || valueProvider == null)
      {
        return item;
      }

      var replacePlaceholders = new ReplacePlaceholdersCommand
      {
        Text = item.Text,
        ValueProvider = valueProvider
      };
      item.Text = replacePlaceholders.Execute();
      item.Disabled = item.Disabled || replacePlaceholders.AllPlaceholdersEmpty;

      if (!item.Disabled)
      {
        return item;
      }

      if (alternatesVisited == null)
      {
        alternatesVisited = new HashSet<string> { item.Name };
      }
      else
      {
        alternatesVisited.Add(item.Name);
      }

      // The alternate is built fresh from configuration, so its Disabled state starts from its own
      // button flags.
      var alternateItem = GetAlternateItem(item);
      if (alternateItem != null && !alternatesVisited.Contains(alternateItem.Name))
      {
        alternateItem = EvaluateItem(alternateItem, valueProvider, alternatesVisited);
        if (!alternateItem.Disabled)
        {
          item.Name = alternateItem.Name;
          item.Text = alternateItem.Text;
          item.Image = alternateItem.Image;
          item.Action = alternateItem.Action;
          item.Disabled = false;
        }
      }
      return item;
    }

    /// <summary>
    /// Arguments whose names start with "$" (such as $AlternateButton) keep their literal values.
    /// One command is reused, with Text reset for each non-empty string value.
    /// </summary>
    private static void ReplaceArgumentPlaceholders(ActionItem item, IPlaceholderValueProvider valueProvider)
    {
      if (item == null || item.Action == null || valueProvider == null)
      {
        return;
      }

      var replacePlaceholders = new ReplacePlaceholdersCommand
      {
        ValueProvider = valueProvider
      };
      foreach (var argument in item.Action.Arguments)
      {
        if (argument.Name.StartsWith("$"))
        {
          continue;
        }

        string argumentValue = argument.Value as string;
        if (!string.IsNullOrEmpty(argumentValue))
        {
          replacePlaceholders.Text = argumentValue;
          argument.Value = replacePlaceholders.Execute();
        }
      }
    }

    /// <summary>
    /// Returns an empty string without a provider. Otherwise placeholders the provider knows are
    /// replaced, and unknown ones stay as written.
    /// </summary>
    public static string GetArgumentPlaceholderValue(string argumentPlaceholder, IPlaceholderValueProvider valueProvider)
    {
      string argumentValue = string.Empty;
      if (valueProvider == null)
      {
        return argumentValue;
      }

      var replacePlaceholders = new ReplacePlaceholdersCommand
      {
        ValueProvider = valueProvider,
        Text = argumentPlaceholder
      };
      argumentValue = replacePlaceholders.Execute();
      return argumentValue;
    }

    public Header CreateHeader(string headerName)
    {
      var headerUnit = UnitFactory.GetHeader(headerName);

      return CreateHeader(headerUnit);
    }

    /// <summary>
    /// Null buttons, hidden buttons and group-marker buttons are left out of Items. Style is set
    /// only when the unit's InfoAreaId resolves through GetExpand.
    /// </summary>
    public Header CreateHeader(update.Configuration.Contracts.Header headerUnit)
    {
      if (headerUnit == null)
      {
        return null;
      }

      var result = new Header
      {
        Text = headerUnit.Text.GetText()
      };

      var buttons = headerUnit.Buttons;
      if (buttons != null)
      {
        var resultItems = new List<ActionItem>();
        foreach (var button in buttons)
        {
          var item = CreateItem(button);
          if (item != null)
          {
            resultItems.Add(item);
          }
        }

        result.Items = resultItems;
      }

      var infoArea = UnitFactory.GetExpand(headerUnit.InfoAreaId);
      if (infoArea != null)
      {
        result.Style = infoArea.ViewManagerObject.ToStyleOrColor();
      }

      return result;
    }

    public Header CreateEmptyHeader()
    {
      return new Header();
    }

    /// <summary>
    /// Returns the first header whose name resolves, or a new empty Header when none do, so callers
    /// never receive null.
    /// </summary>
    public Header CreateHeaderOrEmpty(params string[] headerNames)
    {
      var header = CreateHeader(GetHeaderUnit(headerNames));

      return header ?? CreateEmptyHeader();
    }

    /// <summary>
    /// Names are tried in the order given; an empty array or no match gives null.
    /// </summary>
    public update.Configuration.Contracts.Header GetHeaderUnit(params string[] headerNames)
    {
      var unitFactory = UnitFactory;
      foreach (var name in headerNames)
      {
        var unit = unitFactory.GetHeader(name);
        if (unit != null)
        {
          return unit;
        }
      }
      return null;
    }

    public Header CreateTabHeader(string menuName)
    {
      var menuUnit = UnitFactory.GetMenuItem(menuName);

      return CreateTabHeader(menuUnit);
    }

    /// <summary>
    /// Optimize(true) runs on the configuration unit itself before its children are read. Children
    /// with no URL action are dropped.
    /// </summary>
    public Header CreateTabHeader(MenuItem menuUnit)
    {
      if (menuUnit == null)
      {
        return null;
      }

      menuUnit.Optimize(true);
      var result = new Header
      {
        Text = menuUnit.Label.GetText(),
        Items = menuUnit.Children.ToEmptyIfNull().Select(CreateItem).Where(item => item != null).ToListOrNull()
      };

      return result;
    }

    public QuickActions CreateQuickActions(string headerName)
    {
      return CreateQuickActions(headerName, "auto");
    }

    /// <summary>
    /// Only the exact ordinal value "auto" derives the style from the header's info area. Any other
    /// value, null included, is assigned verbatim.
    /// </summary>
    public QuickActions CreateQuickActions(string headerName, string style)
    {
      var headerUnit = UnitFactory.GetHeader(headerName);
      if (headerUnit == null)
      {
        return null;
      }

      var result = new QuickActions();

      var buttons = headerUnit.Buttons;
      if (buttons != null)
      {
        var resultItems = new List<ActionItem>();
        foreach (var button in buttons)
        {
          var item = CreateItem(button);
          if (item != null)
          {
            resultItems.Add(item);
          }
        }

        result.Items = resultItems;
      }

      if (string.CompareOrdinal(style, "auto") == 0)
      {
        var infoArea = UnitFactory.GetExpand(headerUnit.InfoAreaId);
        if (infoArea != null)
        {
          result.Style = infoArea.ViewManagerObject.ToStyleOrColor();
        }
      }
      else
      {
        result.Style = style;
      }

      return result;
    }

    /// <summary>
    /// A non-empty ContextMenu takes precedence. If that menu is missing or has no URL action, the
    /// result is null and the search/filter branch is not tried. The menu's label is overridden
    /// only when the info area has its own Text.
    /// </summary>
    public ActionItem CreateItem(HeaderInfoArea infoArea)
    {
      string contextMenu = infoArea.ContextMenu;
      if (!string.IsNullOrEmpty(contextMenu))
      {
        var menuItem = UnitFactory.GetMenuItem(contextMenu);
        if (menuItem != null)
        {
          var item = CreateItem(menuItem);
          if (item != null)
          {
            if (infoArea.Text != null)
            {
              item.Text = infoArea.Text.GetText();
            }

            return item;
          }
        }
      }
      else if (!string.IsNullOrEmpty(infoArea.SearchAndListName) || !string.IsNullOrEmpty(infoArea.FilterName))
      {
        // A non-blank FilterName selects GetFilterFriendlyName for the text. Otherwise the info
        // area's own text is used.
        return new ActionItem
        {
          Text = string.IsNullOrWhiteSpace(infoArea.FilterName) ? infoArea.Text.GetText() : GetFilterFriendlyName(infoArea),
          Action = _services.Get<ISearchService>().CreateSearchOptions(infoArea).ToAction(null)
        };
      }

      return null;
    }

    /// <summary>
    /// Example: with blank Text and FilterName "F1" whose filter label is "Open", the result is
    /// "Open". With no such filter or a blank label, it is "F1".
    /// </summary>
    public string GetFilterFriendlyName(HeaderInfoArea infoArea)
    {
      if (infoArea == null)
      {
        return string.Empty;
      }

      string label = infoArea.Text.GetText();
      if (!string.IsNullOrWhiteSpace(label))
      {
        // Custom header filter label
        return label;
      }

      var filter = UnitFactory.GetFilter(infoArea.FilterName);
      label = filter != null && filter.Label != null ? filter.Label.GetText() : null;
      if (!string.IsNullOrWhiteSpace(label))
      {
        // Filter name given, but empty text field
        return label;
      }

      // Fall back to filter name as last resort
      return infoArea.FilterName;
    }

    /// <summary>
    /// Returns null when the menu's action cannot become a URL action, so callers can drop the
    /// item.
    /// </summary>
    [CanBeNull]
    private static ActionItem CreateItem(MenuItem menuItem)
    {
      var image = menuItem.Image;
      var action = menuItem.Action.ToUrlAction();
      if (action == null)
      {
        return null;
      }

      return new ActionItem
      {
        Name = menuItem.Name,
        Image = image == null ? null : image.Filename,
        Text = menuItem.Label.GetText(),
        Action = action
      };
    }

    /// <summary>
    /// Checks run in order: null, the Hidden flag, then name prefixes. Because StartsWith is used,
    /// "GroupStartAdd" is caught by "GroupStart", and so is any name beginning with a listed
    /// prefix. Unlike the menu overload, the item is still returned when no action is found.
    /// </summary>
    [CanBeNull]
    private static ActionItem CreateItem(Button button)
    {
      if (button == null)
      {
        return null;
      }

      if ((button.Flags & ButtonFlags.Hidden) != 0)
      {
        return null;
      }

      if (_groupButtonNames.Any(g => button.Name.StartsWith(g)))
      {
        // Ignore special group buttons
        return null;
      }

      var image = button.Image;
      var action = button.Action.ToUrlAction();
      if (action == null && button.Menu != null)
      {
        // Fall back to the action of the button's menu
        action = button.Menu.Action.ToUrlAction();
      }

      string label = button.Label.GetText();
      // NoLabel clears the label even if one is configured; the image is kept.
      if ((button.Flags & ButtonFlags.NoLabel) != 0)
      {
        label = null;
      }

      return new ActionItem
      {
        Name = button.Name,
        Image = image == null ? null : image.Filename,
        Text = label,
        Action = action,
        Disabled = (button.Flags & ButtonFlags.Disabled) != 0
      };
    }

    public ActionItem CreateItemFromButton(string name)
    {
      return CreateItem(UnitFactory.GetButton(name));
    }

    /// <summary>
    /// $AlternateButton takes precedence over $AlternateMenu. The alternate is only created here;
    /// evaluation and cycle checks happen in EvaluateItem.
    /// </summary>
    public ActionItem GetAlternateItem(ActionItem item)
    {
      if (item == null)
      {
        return null;
      }

      var action = item.Action;
      if (action == null)
      {
        return null;
      }

      // $AlternateButton=<button>
      string alternateButton = action.Arguments.GetValueOrDefault("$AlternateButton", (string)null);
      if (!string.IsNullOrEmpty(alternateButton))
      {
        return CreateItem(UnitFactory.GetButton(alternateButton));
      }

      // $AlternateMenu=<menu>
      string alternateMenu = action.Arguments.GetValueOrDefault("$AlternateMenu", (string)null);
      if (!string.IsNullOrEmpty(alternateMenu))
      {
        // $AlternateMenu is resolved through GetMenuItem and is checked only when
        // $AlternateButton is empty.
        var alternateMenuItem = UnitFactory.GetMenuItem(alternateMenu);
        return alternateMenuItem == null ? null : CreateItem(alternateMenuItem);
      }

      return null;
    }

    /// <summary>
    /// Lazy iterator: each info area's action is built only when enumerated, and areas without one
    /// are skipped.
    /// </summary>
    public IEnumerable<Action> GetRelatedActions(update.Configuration.Contracts.Header headerUnit)
    {
      if (headerUnit == null || headerUnit.InfoAreas == null)
      {
        yield break;
      }

      foreach (var infoArea in headerUnit.InfoAreas)
      {
        var action = GetRelatedAction(infoArea);
        if (action != null)
        {
          yield return action;
        }
      }
    }

    /// <summary>
    /// The menu is chosen from the info area's ContextMenu (old style), else "defaultAction_Form"
    /// when FormName is set, else "defaultAction_RecordList". The last two are new style.
    /// </summary>
    private Action GetRelatedAction(HeaderInfoArea infoArea)
    {
      MenuItem menuUnit;
      bool newStyle = false;
      if (!string.IsNullOrEmpty(infoArea.ContextMenu))
      {
        menuUnit = UnitFactory.GetMenuItem(infoArea.ContextMenu);
      }
      else if (!string.IsNullOrEmpty(infoArea.FormName))
      {
        newStyle = true;
        menuUnit = UnitFactory.GetMenuItem("defaultAction_Form");
      }
      else
      {
        newStyle = true;
        menuUnit = UnitFactory.GetMenuItem("defaultAction_RecordList");
      }

      if (menuUnit == null || menuUnit.Action == null)
      {
        return null;
      }

      // Argument values equal to one of these "!" tokens are replaced in the final loop by the
      // matching info-area value; LinkId is formatted with the invariant culture.
      var argumentValues = new Dictionary<string, string>
      {
        { "!SearchAndListName", infoArea.SearchAndListName },
        { "!InfoAreaId", infoArea.InfoAreaId },
        { "!LinkId", infoArea.LinkId.ToString(CultureInfo.InvariantCulture) },
        { "!FormName", infoArea.FormName },
        { "!Flags", infoArea.Flags.ToString() },
        { "!FilterName", infoArea.FilterName }
      };
      var parameters = new Dictionary<string, string>();
      string subListParams = infoArea.SubListParams;
      if (!string.IsNullOrEmpty(subListParams))
      {
        if (newStyle)
        {
          // New style splits "a=b;c;x=y=z" into a→"b", c→"true" and x→"y=z". Empty segments are
          // skipped, and a repeated key makes Dictionary.Add throw ArgumentException. Old style
          // passes the raw string through the "!Options" token instead.
          var sublistParams = subListParams.Split(new[] { ';' });
          foreach (var param in sublistParams)
          {
            if (!string.IsNullOrEmpty(param))
            {
              var paramPair = param.Split(new[] { '=' });
              if (paramPair.Length == 2)
              {
                parameters.Add(paramPair[0], paramPair[1]);
              }
              else if (paramPair.Length == 1)
              {
                parameters.Add(param, "true");
              }
              else
              {
                string[] valueParts = new string[paramPair.Length - 1];
                Array.Copy(paramPair, 1, valueParts, 0, valueParts.Length);
                parameters.Add(paramPair[0], string.Join("=", valueParts));
              }
            }
          }
        }
        else
        {
          argumentValues.Add("!Options", subListParams);
        }
      }
      else
      {
        // With no SubListParams, "!Options" maps to an empty string. In new style with params,
        // "!Options" is not defined and stays literal.
        argumentValues.Add("!Options", string.Empty);
      }

      string label = infoArea.Text.GetText();
      if (!string.IsNullOrEmpty(label))
      {
        // A non-empty label joins the parameters. If SubListParams already contained "label", this
        // Add throws.
        parameters.Add("label", label);
      }

      if (parameters.Count > 0)
      {
        var arguments = menuUnit.Action.Arguments;
        if (arguments != null)
        {
          // A parameter overrides the value of the existing argument with the same name and is
          // then removed. Only names not matched are appended.
          foreach (var argument in arguments)
          {
            string parameterName;
            if (parameters.TryGetValue(argument.Name, out parameterName))
            {
              argument.Value = parameterName;
              parameters.Remove(argument.Name);
            }
          }
        }

        if (parameters.Count > 0)
        {
          // Leftover parameters are appended after the existing arguments as incoming string
          // arguments, and the Action's argument array is replaced.
          var newArguments = parameters.Select(kv => new ActionArgument
          {
            Name = kv.Key,
            Value = kv.Value,
            Type = ActionArgumentType.String,
            Direction = ActionArgumentDirection.In
          });
          if (arguments != null)
          {
            newArguments = arguments.Concat(newArguments);
          }
          menuUnit.Action.Arguments = newArguments.ToArray();
        }
      }

      if (menuUnit.Action.Arguments == null)
      {
        return menuUnit.Action;
      }

      // Runs after the merge, so an appended or overridden value that equals a "!" token is also
      // mapped. Example: a value "!LinkId" with LinkId 3 becomes "3". Values that match no token
      // and no legacy name are kept as they are.
      foreach (var argument in menuUnit.Action.Arguments)
      {
        string argumentValue = argument.Value;
        if (argumentValue != null)
        {
          string infoAreaValue;
          if (argumentValues.TryGetValue(argumentValue, out infoAreaValue))
          {
            argumentValue = infoAreaValue;
          }
          else
          {
            // Map legacy parameter names to recordId and linkRecordId.
            if (argumentValue == "param_InfoArea")
            {
              argumentValue = "recordId";
            }
            else if (argumentValue == "param_LinkInfoArea")
            {
              argumentValue = "linkRecordId";
            }
          }
        }
        argument.Value = argumentValue;
      }
      return menuUnit.Action;
    }

    /// <summary>
    /// Fetched from the locator on each access rather than cached.
    /// </summary>
    private Configuration.IUnitFactory UnitFactory { get { return _services.Get<Configuration.IUnitFactory>(); } }

    private readonly IServiceLocator _services;
    /// <summary>
    /// Compared as prefixes of button names, not as exact matches.
    /// </summary>
    private static readonly string[] _groupButtonNames = new[] { "GroupStart", "GroupStartAdd", "GroupEnd" };

    /// <summary>
    /// Set Text and ValueProvider, then call Execute. AllPlaceholdersEmpty describes only the most
    /// recent Execute call.
    /// </summary>
    private class ReplacePlaceholdersCommand : ICommand<string>
    {
      public string Text { get; set; }
      public IPlaceholderValueProvider ValueProvider { get; set; }
      public bool AllPlaceholdersEmpty { get; private set; }

      public string Execute()
      {
        int totalPlaceholders = 0, emptyPlaceholders = 0;
        // Null or empty Text is returned unchanged and leaves both counts at zero, so
        // AllPlaceholdersEmpty is false. Unknown names keep their literal match and count toward
        // the total but not as empty. Example: "{A} {B}" with A="" and B unknown gives 2 total and
        // 1 empty, so the flag is false.
        string result = string.IsNullOrEmpty(Text) ? Text : _placeholderPattern.Replace(Text, m =>
        {
          ++totalPlaceholders;
          var name = m.Groups[1].Value;
          string value;
          if (ValueProvider.TryGetValue(name, out value))
          {
            if (string.IsNullOrEmpty(value))
            {
              ++emptyPlaceholders;
            }
            return value;
          }
          return m.Value;
        });
        AllPlaceholdersEmpty = totalPlaceholders > 0 && totalPlaceholders == emptyPlaceholders;
        return result;
      }

      /// <summary>
      /// Matches a brace-wrapped name made of letters, digits, "_", ":" or "."; group 1 is the name
      /// passed to the provider.
      /// </summary>
      private static readonly Regex _placeholderPattern = new Regex(@"\{([a-zA-Z0-9_\:\.]+)\}", RegexOptions.Compiled | RegexOptions.Singleline);
    }
  }
}
