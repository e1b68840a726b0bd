/*
 * Extension methods on configuration actions that classify an action as a search view, merge,
 * remove and fill in its arguments, read its link record, and turn it into a URL action.
 * ComplementArgumentValues asks a named value provider for missing values and passes record
 * results through ToRecordUidOrInvalid before writing them back as strings. ToUrlAction copies
 * outgoing arguments and maps their type through ToArgumentType. ExtendArguments, RemoveArgument
 * and ComplementArgumentValues change the given action in place and return null for a null action.
 */
using update.Lib.Contracts.Annotations;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Mobile.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using update.Lib.Extensions;
using Action = update.Configuration.Contracts.Action;

namespace update.Mobile.Configuration {
  public static class ActionExtensions {
    /// <summary>
    /// Only the three listed template names count as search views; a null action is not one.
    /// </summary>
    public static Boolean IsSearch(this Action action) {
      if(null == action) return false;

      return action.TemplateName == "RecordListView" || action.TemplateName == "Search" || action.TemplateName == "CalendarView";
    }

    /// <summary>
    /// Extend or override arguments.
    /// </summary>
    public static Action ExtendArguments(this Action action, params ActionArgument[] arguments) {
      // The array is cast to a list so the call binds to the IList overload instead of back to
      // this params overload.
      return action.ExtendArguments((IList<ActionArgument>)arguments);
    }

    public static Action ExtendArguments(this Action action, IList<ActionArgument> arguments) {
      if(null == action) return null;

      if(null == arguments || arguments.Count <= 0) return action;

      if(null == action.Arguments) {
        action.Arguments = arguments.ToArrayOrNull();
      } else {
        // The rebuilt list follows the order of arguments; where a name already exists, its
        // existing argument object is kept with the new value written into it, so other references
        // to that object see the change.
        var newArguments = new List<ActionArgument>();
        foreach(var newArgument in arguments) {
          var exitstingArgument = action.GetArgumentOrDefault(newArgument.Name);
          if(null != exitstingArgument) {
            exitstingArgument.Value = newArgument.Value;
            newArguments.Add(exitstingArgument);
          } else {
            newArguments.Add(newArgument);
          }
        }
        action.Arguments = newArguments.ToArrayOrNull();
      }

      return action;
    }

    public static Action RemoveArgument(this Action action, String name) {
      if(null == action) return null;

      // Only the argument returned by this lookup is removed, compared by reference; an unknown
      // name leaves Arguments as it is.
      var argument = action.GetArgumentOrDefault(name);
      if(null != argument)
        action.Arguments = action.Arguments.Where(a => a != argument).ToArray();
      
      return action;
    }


    /// <summary>
    /// This method can add argument values by multiple means.
    /// </summary>
    public static Action ComplementArgumentValues(
      this Action action, global::update.Lib.Contracts.Collections.NamedValueProvider<Object> namedValueProvider) {

      if(null == action) return null;

      var arguments = action.Arguments;
      // With no arguments the method returns null rather than the action, so callers that chain on
      // the result must handle that.
      if(null == arguments) return null;

      foreach(var argument in arguments) {
        // Arguments with direction In are never filled, and fixed ones keep their configured
        // value.
        if(ActionArgumentDirection.In != argument.Direction) {
          if(argument.IsFixed) {
            continue;
          }

          var argumentName = argument.Name;
          var argumentValue = argument.Value;

          switch(argument.Type) {
          case ActionArgumentType.Row:
          case ActionArgumentType.Column:
          case ActionArgumentType.Item:
          case ActionArgumentType.RowToSelect:
            continue;
          // For record arguments the current value is the name to look up. Example: with Value
          // "parent" and Name2 "recId", if the provider yields a record for "parent", Name
          // receives its info area id and recId its record id; without Name2, Name receives the
          // whole record string. A failed lookup clears the value.
          case ActionArgumentType.RecordUid:
            if(String.IsNullOrEmpty(argumentValue)) continue;
            Object recorUidValue;
            if(namedValueProvider(argumentValue, out recorUidValue)) {
              var recordUid = ToRecordUidOrInvalid(recorUidValue);
              if(!String.IsNullOrEmpty(argument.Name2)) {
                action.SetArgumentValue(argument.Name, recordUid.InfoAreaId);
                action.SetArgumentValue(argument.Name2, recordUid.RecordId.ToString());
              } else {
                action.SetArgumentValue(argument.Name, recordUid.ToString());
              }
            } else {
              argument.Value = null;
            }
            continue;
          }
          // Other types are filled only when empty, by looking up the argument's own name; a value
          // found as null stays null.
          if(String.IsNullOrEmpty(argumentValue)) {
            Object argumentValueObj;
            if(namedValueProvider(argumentName, out argumentValueObj)) {
              argument.Value = null != argumentValueObj ? argumentValueObj.ToString() : null;
            }
          }
        }
      }

      return action;
    }

    public static LinkRecordUid GetLinkUid(this Action action) {
      var recordUidString = action.GetArgumentValueOrDefault("link");
      if(null == recordUidString) return null;

      var recordUid = RecordUid.Parse(recordUidString);

      // When linkId is present it must be an integer string or Int32.Parse throws; when absent the
      // link number is -1.
      var linkNumber = -1;
      var linkNumberStr = action.GetArgumentValueOrDefault("linkId");
      if(null != linkNumberStr) linkNumber = Int32.Parse(linkNumberStr);
      return new LinkRecordUid(recordUid, linkNumber);
    }

    ///<summary>
    /// Converts the action to a url action. Returns null if the action is null.
    ///</summary>
    /// http://www.jetbrains.com/resharper/webhelp/Code_Analysis__Nullable_Reference_Analysis.html
    [CanBeNull]
    public static UrlAction ToUrlAction([CanBeNull]this Action action) {
      if(action == null)
        return null;

      var urlAction = new UrlAction() {
        Url = action.Target,
        Target = action.GetArgumentValueOrDefault("$target")
      };

      if(null != action.Arguments) {
        foreach(var argument in action.Arguments) {
          // Only Out arguments become URL arguments; arguments of any other direction are not
          // copied.
          if(ActionArgumentDirection.Out == argument.Direction) {
            var urlArgument = new UrlActionArgument(argument.Name, argument.Value, ToArgumentType(argument.Type));
            urlAction.Arguments.Add(urlArgument);
          }
        }
      }
      return urlAction;
    }

    private static UrlActionArgumentType ToArgumentType(ActionArgumentType type) {
      return type == ActionArgumentType.RecordUid ? UrlActionArgumentType.Record : UrlActionArgumentType.Value;
    }

    ///  Converts the given value to a <see cref="RecordUid"/> if possible.
    ///  Returns <see cref="RecordUid.Invalid"/> if not possible.
    private static RecordUid ToRecordUidOrInvalid(Object value) {
      // Conversion is tried in order: a RecordUid as is, a parsed string, a converter of the
      // value's type, then RecordUid's own converter; the first that applies wins, and a converter
      // returning null gives Invalid.
      var invalid = RecordUid.Invalid;

      if(null == value) return invalid;

      if(value is RecordUid) return (RecordUid) value;

      var recordUidString = value as String;
      if(null != recordUidString) {
        return RecordUid.Parse(recordUidString);
      }

      var typeConverter = TypeDescriptor.GetConverter(value.GetType());
      if(typeConverter.CanConvertTo(typeof (RecordUid))) {
        value = typeConverter.ConvertTo(value, typeof (RecordUid));
        if(null == value) return invalid;
        return ((RecordUid) value);
      }

      typeConverter = TypeDescriptor.GetConverter(typeof (RecordUid));
      if(typeConverter.CanConvertFrom(value.GetType())) {
        value = typeConverter.ConvertFrom(value);
        if(null == value) return invalid;
        return ((RecordUid) value);
      }

      return invalid;
    }
  }
}
