/*
 * Turns a configured field into a display, editor or hidden model by asking an ordered list of
 * IFieldFactory implementations and taking the first one whose UseFor accepts the descriptor.
 * CreateDescriptor gathers schema, configured label, display value and set state into a
 * FieldDescriptor, and the concrete factories call back into CreateField<T> to wrap their value
 * with the configured style and the must flag. Selector actions come first from the field's
 * WebRecordSelector attribute, read either as JSON or as a plain name. Only when that attribute
 * yields nothing is a factory that also implements ISelectorFactory asked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Schema;
using update.Lib;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Web.Json;
using update.Mobile.Configuration;
using update.Mobile.Lib;
using update.Mobile.Models;
using update.Mobile.Models.Expand;
using update.Mobile.Models.Fields;
using update.Mobile.Models.Search;
using Field = update.Mobile.Models.Field;

namespace update.Mobile.Services.Factories.Fields {
    /// <summary>
    /// Central factory for creating fields and their editors.
    /// Use <see cref="GetFactoryFor"/> to specialize in how a certain field shall be created.
    /// </summary>
    internal static class FieldsFactory {
        /// <summary>
        /// Target type for the WebRecordSelector attribute of an editor field; the plain-string
        /// form sets only ContextMenu, leaving Type at "Record" and TargetLinkId at -1 from the
        /// constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
        private class SelectFunction {
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            public string LinkRecord { get; set; }
            public string ContextMenu { get; set; }
            [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            public string Type { get; set; }
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            public string TargetLinkInfoAreaId { get; set; }
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            public int TargetLinkId { get; set; }
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            public string[] Clear { get; set; }
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            public string TargetPrefix { get; set; }

            public SelectFunction() {
                TargetLinkId = -1;
                Type = "Record";
            }
        }

        /// <summary>
        /// Order matters because the first factory whose UseFor matches wins; a new factory must go
        /// before any factory whose UseFor also accepts its fields, and DefaultFieldFactory sits
        /// last.
        /// </summary>
        static readonly IList<IFieldFactory> _fieldFactories = new List<IFieldFactory> {
            new BooleanFieldFactory(),
            new MailFieldFactory(),
            new HyperlinkFieldFactory(),
            new CatalogFieldFactory(),
            new RepFieldFactory(),
            new DateFieldFactory(),
            new TimeFieldFactory(),
            new ParticipantsFieldFactory(),
            new DefaultFieldFactory()
        };

        /// <summary>
        /// Linear scan over the list; returns null when no factory accepts the descriptor.
        /// </summary>
        [CanBeNull]
        public static IFieldFactory GetFactoryFor(IFieldFactoryContext context, FieldDescriptor descriptor) {
            foreach (var fieldFactory in _fieldFactories) {
                if (fieldFactory.UseFor(context, descriptor)) {
                    return fieldFactory;
                }
            }

            return null;
        }

        /// <summary>
        /// Each of these entry points resolves the factory again and returns null when none
        /// applies, so callers must handle a missing field.
        /// </summary>
        [CanBeNull]
        public static object CreateEditorValue(IFieldFactoryContext context, FieldDescriptor descriptor) {
            var factory = GetFactoryFor(context, descriptor);

            return factory != null ? factory.CreateEditorValue(context, descriptor) : null;
        }

        [CanBeNull]
        public static Field CreateEditorField(this IFieldFactoryContext context, FieldDescriptor descriptor, bool isNewMode, bool isLinked) {
            var factory = GetFactoryFor(context, descriptor);

            return factory != null ? factory.CreateEditor(context, descriptor, isNewMode, isLinked) : null;
        }

        [CanBeNull]
        public static Field CreateField(this IFieldFactoryContext context, FieldDescriptor descriptor, bool isLinked) {
            var factory = GetFactoryFor(context, descriptor);

            return factory != null ? factory.CreateDisplay(context, descriptor, isLinked) : null;
        }

        [CanBeNull]
        public static Field CreateHiddenField(this IFieldFactoryContext context, FieldDescriptor descriptor) {
            var factory = GetFactoryFor(context, descriptor);

            return factory != null ? factory.CreateHidden(context, descriptor) : null;
        }

        /// <summary>
        /// Builds a descriptor from the business object's own info area schema. It leaves FieldInfo
        /// null and IsSet false, so such a descriptor cannot go to CreateField&lt;T&gt;, which
        /// throws without FieldInfo.
        /// </summary>
        [NotNull]
        public static FieldDescriptor CreateDescriptor(IBusinessObject bo, int fieldId) {
            var schema = bo.InfoArea.Schema[fieldId];
            return new FieldDescriptor {
                BusinessObject = bo,
                Field = schema,
                Label = schema.Label,
                Value = bo.GetDisplayValue(fieldId)
            };
        }

        [NotNull]
        public static FieldDescriptor CreateDescriptor(this IFieldFactoryContext context, IBusinessObject bo, FieldInfo field, FieldPanel panel) {
            // The schema comes from the info area named in the field configuration, not from the
            // business object's info area.
            var schema = context.Services.Get<IDatabaseSchema>()[field.InfoAreaId][field.FieldId];
            // A null business object means search mode: Value stays null, and IsSet is true below.
            var value = bo != null ? bo.GetDisplayValue(field.FieldId) : null;
            var label = (string) null;
            // No label when the field is configured with NoLabel or has a negative FieldId;
            // otherwise the configured text, falling back to the schema label when it is empty.
            // For example, FieldId -1 gives a null label.
            if (!field.HasAttribute(FieldAttributeId.NoLabel) && field.FieldId >= 0) {
                label = field.Label.GetText();
                if (string.IsNullOrEmpty(label)) {
                    label = schema.Label;
                }
            }
            
            return new FieldDescriptor {
                FieldInfo = field,
                FieldPanel = panel,
                Field = schema,
                BusinessObject = bo,
                Value = value,
                Label = label,
                Name = field.Function,
                // Set if not running in search mode.
                IsSet = bo == null || bo.IsSet(field.FieldId)
            };
        }

        [NotNull]
        public static FieldAndValue<T> CreateField<T>(T value, FieldDescriptor descriptor, string uiHint, string name = null, string label = null, bool isLinked = false) {
            return CreateField(value, false, descriptor, uiHint, name, label, isLinked);
        }

        /// <summary>
        /// Requires FieldInfo and throws InvalidOperationException without it; an explicit label
        /// replaces descriptor.Label, and Name is only the name passed in, never descriptor.Name.
        /// </summary>
        [NotNull]
        public static FieldAndValue<T> CreateField<T>(T value, bool emitOriginalValue, FieldDescriptor descriptor, string uiHint, string name = null, string label = null, bool isLinked = false) {
            if (descriptor.FieldInfo == null) {
                throw new InvalidOperationException("Field info must not be null!");
            }
            
            var style = descriptor.FieldInfo.GetStyle();
            // && binds tighter than ||, so a must flag from configuration always stays, while the
            // schema's MustField adds it only for unlinked fields; configured false, MustField
            // true and isLinked true give false.
            style.IsMust = style.IsMust || descriptor.Field.MustField && !isLinked;
            return new FieldAndValue<T>() {
                UIHint = uiHint,
                FieldId = descriptor.FieldInfo.FieldId,
                Label = label ?? descriptor.Label,
                Name = name,
                Value = value,
                EmitAsOriginalValue = emitOriginalValue,
                Style = style,
            };
        }

        /// <summary>
        /// A button configured on the field wins over any selector from the field's factory.
        /// </summary>
        [CanBeNull]
        public static ActionItem CreateDisplaySelector(this IFieldFactoryContext context, FieldDescriptor descriptor) {
            var actionItem = CreateDisplaySelectorAction(context.Services, descriptor);
            if (actionItem != null) {
                return actionItem;
            }

            var selectorFactory = GetFactoryFor(context, descriptor) as ISelectorFactory;
            return selectorFactory != null ? selectorFactory.CreateDisplaySelector(context, descriptor) : null;
        }

        [CanBeNull]
        public static ActionItem CreateEditorSelector(this IFieldFactoryContext context, FieldDescriptor descriptor) {
            // A configured selector keeps its own text, the info area label, and falls back to the
            // field label only when that is empty; a selector from a factory always gets the field
            // label as its text.
            var actionItem = CreateEditorSelectorAction(context.Services, descriptor.FieldInfo);
            if (actionItem != null) {
                if (string.IsNullOrEmpty(actionItem.Text)) {
                    actionItem.Text = descriptor.Label;
                }
                return actionItem;
            }

            var factory = GetFactoryFor(context, descriptor) as ISelectorFactory;
            if (factory == null) {
                return null;
            }

            var item = factory.CreateEditorSelector(context, descriptor);
            if (item == null) {
                return null;
            }

            item.Text = descriptor.Label;
            return item;
        }

        [CanBeNull]
        static SelectFunction GetSelectFunction(FieldInfo fieldInfo) {
            return GetSelectFunction(fieldInfo, f => new SelectFunction { ContextMenu = f });
        }

        [CanBeNull]
        static ExpandSelectFunction GetExpandSelectFunction(FieldInfo fieldInfo) {
            return GetSelectFunction(fieldInfo, f => new ExpandSelectFunction { Button = f });
        }

        /// <summary>
        /// Returns null when the field, its attributes or the WebRecordSelector value is missing or
        /// empty. A JSON value is deserialized into T; any other string goes to nonJson, so "X"
        /// becomes ContextMenu "X" for editors or Button "X" for display.
        /// </summary>
        [CanBeNull]
        static T GetSelectFunction<T>(FieldInfo fieldInfo, Func<string, T> nonJson) where T : class {
            // ReSharper disable once UseNullPropagation
            if (fieldInfo == null || fieldInfo.Attributes == null) {
                return null;
            }

            var value = fieldInfo.GetAttributeValueOrDefault(FieldAttributeId.WebRecordSelector);
            if (string.IsNullOrEmpty(value)) {
                return null;
            }

            return JsonConvert.IsJson(value) ? JsonConvert.To<T>(value) : nonJson(value);
        }

        /// <summary>
        /// Only selectors of type "Record", where null counts as "Record", produce an action.
        /// </summary>
        [CanBeNull]
        static ActionItem CreateEditorSelectorAction(IServiceLocator services, FieldInfo fieldInfo) {
            var function = GetSelectFunction(fieldInfo);
            if (function == null) { return null; }
            if ((function.Type ?? "Record") != "Record") { return null; }

            var actionItem = new ActionItem { Image = "search" };
            var searchAction = new RecordSelectorOptions();
            var menuItemName = function.ContextMenu;
            // The named menu item's action is applied first as the base, so the JSON fields below
            // can override its clear values, link info area, target prefix and target link info
            // area.
            if (!string.IsNullOrEmpty(menuItemName)) {
                var menuItem = services.Get<IUnitFactory>().GetMenuItem(menuItemName);
                if (menuItem != null && menuItem.Action != null) {
                    searchAction.Apply(menuItem.Action.ToUrlAction());
                }
            }

            var clear = function.Clear;
            if (clear != null) {
                searchAction.ClearValues = clear;
            }

            var linkRecord = function.LinkRecord;
            if (!string.IsNullOrEmpty(linkRecord)) {
                searchAction.LinkInfoAreaId = linkRecord;
            }

            var targetPrefix = function.TargetPrefix;
            if (!string.IsNullOrEmpty(targetPrefix)) {
                searchAction.TargetPrefix = targetPrefix;
            }

            var targetLinkInfoAreaId = function.TargetLinkInfoAreaId;
            if (!string.IsNullOrEmpty(targetLinkInfoAreaId)) {
                searchAction.TargetLinkInfoAreaId = targetLinkInfoAreaId;
            }

            actionItem.Action = searchAction.ToAction(null);

            // The text becomes the info area's label only when the info area id resolves in the
            // schema; otherwise it stays empty and CreateEditorSelector fills in the field label.
            if (!string.IsNullOrEmpty(searchAction.InfoAreaId)) {
                IInfoAreaSchema infoArea;
                if (services.Get<IDatabaseSchema>().TryGetInfoArea(searchAction.InfoAreaId, out infoArea)) {
                    actionItem.Text = infoArea.InfoAreaLabel;
                }
            }

            return actionItem;
        }

        /// <summary>
        /// Builds a header item from the configured button name and replaces its placeholders with
        /// values from the descriptor's business object.
        /// </summary>
        [CanBeNull]
        static ActionItem CreateDisplaySelectorAction(IServiceLocator services, FieldDescriptor descriptor) {
            var expandFunction = GetExpandSelectFunction(descriptor.FieldInfo);
            if (expandFunction == null) {
                return null;
            }
            var headerService = services.Get<IHeaderService>();
            var action = headerService.CreateItemFromButton(expandFunction.Button);

            // Replace possible placeholders!
            var replacer = new BusinessObjectPlaceholderValueProvider(descriptor.BusinessObject);
            headerService.EvaluateItemsAndReplacePlaceholders(new []{action}, replacer);

            return action;
        }
    }
}
