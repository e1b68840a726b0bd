/*
 * Plain view models for the mobile client: headers with action items, question dialogs, login and
 * locale settings, error details, favorites and field models. DeleteOptions, SelectorSelectAction
 * and FavoritesOptions each turn their state into a UrlAction whose Url is a route and whose
 * arguments carry only the values that are set. FavoritesOptions can also read those arguments
 * back from an action. Field is the base of the typed FieldAndValue<T> that field factories fill
 * from a FieldDescriptor, which bundles schema, configuration and business object data for one
 * field. Header finds and activates its items by name.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Mobile.Extensions;
using update.Mobile.Lib;

namespace update.Mobile.Models {
    /// <summary>
    /// An action item that also carries a style string, used as one answer of a QuestionModel.
    /// </summary>
    public class QuestionItem : ActionItem {
        public string Style { get; set; }
    }

    public class QuestionModel {
        public Header TopHeader { get; set; }
        public string Question { get; set; }
        public QuestionItem[] Answers { get; set; }
    }
    /// <summary>
    /// Describes one delete request; ToAction and ToParameters produce the same set of keys, so
    /// both forms carry identical data.
    /// </summary>
    public class DeleteOptions {
        public RecordUid Uid { get; set; }
        public string ActionAfterDelete { get; set; }
        public bool Force { get; set; }

        /// <summary>
        /// Copies every entry of ToParameters into the arguments of a new action on the given
        /// route, "expand/delete" unless a caller or subclass passes another.
        /// </summary>
        public virtual UrlAction ToAction(string href = @"expand/delete") {
            var action = new UrlAction { Url = href };
            foreach (var parameter in ToParameters()) {
                action.Arguments.Set(parameter.Key, parameter.Value);
            }

            return action;
        }

        public Dictionary<string, object> ToParameters() {
            // Uid is always written, in its string form, so the receiving side can rely on it
            // being present.
            var parameters = new Dictionary<string, object> {
                { "Uid", Uid.ToString() }
            };
            // Optional keys are left out rather than sent empty, so with ActionAfterDelete null
            // and Force false the dictionary holds only Uid; Force is written only as true, and
            // its absence means false.
            if (ActionAfterDelete != null) {
                parameters.Add("ActionAfterDelete", ActionAfterDelete);
            }
            if (Force) {
                parameters.Add("Force", true);
            }

            return parameters;
        }
    }

    /// <summary>
    /// Serializable description of an exception; InnerException nests further ExceptionModel
    /// instances so a whole exception chain can be carried.
    /// </summary>
    public class ExceptionModel {
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", Justification = "The model needs to be compatible the update.CRM web's model of a exception.")]
        public string Type { get; set; }
        public string Message { get; set; }
        public string LocalizedMessage { get; set; }
        public string ErrorUid { get; set; }
        public string StackTrace { get; set; }
        public string Source { get; set; }
        /// <summary>
        /// Data, Context and Properties are typed object so payloads of any shape can be carried.
        /// </summary>
        public object Data { get; set; }
        public object Context { get; set; }
        public object Properties { get; set; }
        /// <summary>
        /// LinePos and CharPos are nullable so they can stay empty when no position applies.
        /// </summary>
        public int? LinePos { get; set; }
        public int? CharPos { get; set; }
        public string TargetSite { get; set; }

        public ExceptionModel InnerException { get; set; }
    }

    public class IndexWithTabs {
        public string Title { get; set; }
        public Header Tabs { get; set; }
    }

    public class Error {
        public string Title { get; set; }
        public string Message { get; set; }
        public ExceptionModel Exception { get; set; }
    }

    public class LocaleSettings {
        public string DateFormat { get; set; }
        public string DateSeparator { get; set; }
        public string BooleanTrue { get; set; }
        public string BooleanFalse { get; set; }
        public string TimeSeparator { get; set; }
        public bool AmPm { get; set; }
        public string DecimalSeparator { get; set; }
        public string ThousandSeparator { get; set; }
    }
    public class LoggedInAs {
        public string UserName { get; set; }
        public UrlAction ContinueAction { get; set; }
    }

    public class LoginSettings {
        public LanguageUid CurrentLanguage { get; set; }
        public IEnumerable<Language> Languages { get; set; }
        public bool StoreCredentials { get; set; }
    }

    public class RecordListHeaderItem : RecordListItem {
        public string GroupId { get; set; }
        public ActionItem[] Actions { get; set; }
    }

    public class SearchResultOptions {
        public string SearchAndListName { get; set; }
        public string FieldGroupName { get; set; }
        public string ExpandName { get; set; }
        public bool? KeepLinefeeds { get; set; }
        public bool? KeepFirstStyle { get; set; }
    }

    /// <summary>
    /// Parameters for the "action:selector" action; Type is fixed at construction because its
    /// setter is private.
    /// </summary>
    public class SelectorSelectAction {
        public SelectorSelectAction(string type) {
            Type = type;
        }

        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public string Type { get; private set; }
        public string Key { get; set; }
        public string Value { get; set; }

        public string Tag { get; set; }

        /// <summary>
        /// Each of type, key, value and tag becomes an argument only when it is non-empty, so an
        /// instance with just Type "x" yields an action with the single argument type=x.
        /// </summary>
        public virtual UrlAction ToAction() {
            var action = new UrlAction { Url = @"action:selector" };

            if (!string.IsNullOrEmpty(Type)) {
                action.Arguments.Set("type", Type);
            }

            if (!string.IsNullOrEmpty(Key)) {
                action.Arguments.Set("key", Key);
            }

            if (!string.IsNullOrEmpty(Value)) {
                action.Arguments.Set("value", Value);
            }

            if (!string.IsNullOrEmpty(Tag)) {
                action.Arguments.Set("tag", Tag);
            }

            return action;
        }
    }

    public class SessionStartupData {
        public LocaleSettings LocaleSettings { get; set; }
    }

    public class Style {
        public bool IsBold { get; set; }
        public bool IsItalic { get; set; }
        public string Color { get; set; }
        public bool LabelIsBold { get; set; }
        public bool LabelIsItalic { get; set; }
        public string LabelColor { get; set; }
        public bool IsMust { get; set; }
        public int Lines { get; set; }
    }
    public class ActionItem {
        public string Name { get; set; }
        public string Image { get; set; }
        public string Text { get; set; }
        public UrlAction Action { get; set; }
        public bool Active { get; set; }
        public bool Pinned { get; set; }
        public bool Disabled { get; set; }
    }

    /// <summary>
    /// Pairs an action name with a typed payload.
    /// </summary>
    public class ClientAction<T> {
        public string Name { get; set; }
        public T Data { get; set; }
    }

    public class Favorites {
        public string Title { get; set; }
        public RecordList Records { get; set; }
    }

    public class FavoritesOptions {
        public FavoritesOptions() { }
        /// <summary>
        /// Copy constructor; copies all three properties, and a null options argument throws
        /// NullReferenceException.
        /// </summary>
        public FavoritesOptions(FavoritesOptions options) {
            Page = options.Page;
            PageSize = options.PageSize;
            InfoAreaId = options.InfoAreaId;
        }

        /// <summary>
        /// Initializes from the arguments of an existing action through Apply.
        /// </summary>
        public FavoritesOptions(UrlAction action) {
            Apply(action);
        }

        public int Page { get; set; }
        public int PageSize { get; set; }
        public string InfoAreaId { get; set; }

        /// <summary>
        /// Overwrites all three properties from the action's arguments, passing 0, 0 and null as
        /// fallbacks, and returns this so the call can be chained.
        /// </summary>
        public FavoritesOptions Apply(UrlAction action) {
            var arguments = action.Arguments;
            Page = arguments.GetValueOrDefault("page", 0);
            PageSize = arguments.GetValueOrDefault("pageSize", 0);
            InfoAreaId = arguments.GetValueOrDefault("infoAreaId", (string)null);

            return this;
        }

        /// <summary>
        /// Page and PageSize are written only when positive, so the 0 fallback used by Apply is
        /// left out again; infoAreaId is always set, even when null. For example, Page 2, PageSize
        /// 0 and InfoAreaId null give the arguments page=2 and infoAreaId=null on "favorites", with
        /// target "_self".
        /// </summary>
        public virtual UrlAction ToAction(string href = @"favorites") {
            var action = new UrlAction { Url = href, Target = "_self" };
            var parameters = action.Arguments;
            if (Page > 0) {
                parameters.Set("page", Page);
            }

            if (PageSize > 0) {
                parameters.Set("pageSize", PageSize);
            }

            parameters.Set("infoAreaId", InfoAreaId);

            return action;
        }
    }

    /// <summary>
    /// Base of every field model; FieldId starts at -1 until a factory assigns the configured field
    /// id.
    /// </summary>
    public abstract class Field {
        protected Field() {
            FieldId = -1;
        }
        public string UIHint { get; set; }
        public string Label { get; set; }
        public int FieldId { get; set; }
        public string Name { get; set; }
        public string ValueName { get; set; }
        public ActionItem SelectorAction { get; set; }
        public Style Style { get; set; }
    }

    /// <summary>
    /// Input handed to the field factories; FieldInfo and FieldPanel may be null, so code that
    /// needs them must check first.
    /// </summary>
    public class FieldDescriptor {
        public update.Crm.Contracts.Schema.IFieldSchema Field { get; set; }
        [update.Lib.Contracts.Annotations.CanBeNull]
        public FieldInfo FieldInfo { get; set; }
        [update.Lib.Contracts.Annotations.CanBeNull]
        public FieldPanel FieldPanel { get; set; }
        public string Label { get; set; }
        public string Value { get; set; }
        public string Name { get; set; }
        public update.Crm.Contracts.BusinessObjects.IBusinessObject BusinessObject { get; set; }
        /// <summary>
        /// False when the business object has no value for the field; descriptors built without a
        /// business object set it to true.
        /// </summary>
        public bool IsSet { get; set; }
    }

    public class FieldAndValue<T> : Field {
        public T Value { get; set; }
        /// <summary>
        /// Lets the view emit the value as the field's original value; RepFieldFactory decides it
        /// from IsSet and the new-record mode.
        /// </summary>
        public bool EmitAsOriginalValue { get; set; }
    }
    /// <summary>
    /// Items starts as an empty list, but its setter accepts null, which GetItemOrDefault
    /// tolerates.
    /// </summary>
    public class Header {
        public Header() {
            Items = new List<ActionItem>();
        }

        public string Text { get; set; }
        public UrlAction Action { get; set; }
        public string Style { get; set; }
        public IList<ActionItem> Items { get; set; }
        public PageHeader PageHeader { get; set; }

        /// <summary>
        /// Returns the first item whose Name equals name, so with duplicate names the earlier item
        /// wins; returns null when Items is null or nothing matches.
        /// </summary>
        public ActionItem GetItemOrDefault(string name) {
            var items = Items;
            return items == null ? null : items.FirstOrDefault(item => item.Name == name);
        }

        /// <summary>
        /// Only ever sets Active to true and never clears the flag on other items; an unknown name
        /// is ignored.
        /// </summary>
        public void SetActiveItem(string name) {
            var item = GetItemOrDefault(name);
            if (item != null) {
                item.Active = true;
            }
        }
    }
    public class HomeIndex : IndexWithTabs { }

    /// <summary>
    /// Login form model; UserName is required with a localized error message key, and Password is
    /// marked as a password data type for the UI.
    /// </summary>
    public class Login {
        public string ReturnUrl { get; set; }
        public LoginSettings LoginSettings { get; set; }
        [RequiredLocalized(ErrorMessage = "TXT_Authentication_5", AllowEmptyStrings = false)]
        public string UserName { get; set; }
        [System.ComponentModel.DataAnnotations.DataType(System.ComponentModel.DataAnnotations.DataType.Password)]
        public string Password { get; set; }
        public string Language { get; set; }
        public System.DateTime TimeZoneStart { get; set; }
        public System.DateTime TimeZoneEnd { get; set; }
        public int TimeZoneOffset { get; set; }
    }
    public class Message {
        public Severity Severity { get; set; }
        public string Facility { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Builds an Error-severity message under the default log facility, with no subject.
        /// </summary>
        public static Message Error(string message) {
            return new Message {
                Severity = Severity.Error,
                Facility = LogFacilities.Default.ToString(),
                Text = message
            };
        }
    }
    public class PageHeader {
        public string Text { get; set; }
        public string Style { get; set; }
    }
    public class RecentlyUsed {
        public string Title { get; set; }
        public RecordList Records { get; set; }
    }
}
