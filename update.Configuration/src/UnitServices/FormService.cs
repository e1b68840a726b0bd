/*
 * Serves form units by reading a form entity from the configuration and turning it into a contract
 * Form. When no current entity yields a form, it converts a legacy form of the same name instead.
 * GetUnit tries BuildFormUnit first. That method walks the entity's items in order, sorts each
 * item's attributes by kind, builds its events and resolves its process state. It then decides
 * whether the item feeds the form itself, is dropped, or becomes a FormItem. Updates go through a
 * FormUpdateCommand that CreateCommand builds on the configuration session.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Extensions;
using update.Configuration.Lib;
using update.Configuration.UnitServices.Commands;
using update.Configuration.UnitServices.LegacyFormConversion;
using update.Configuration.Units;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Xml;
using update.Lib.Extensions;
using Form = update.Configuration.Contracts.Form;
using FormEvent = update.Configuration.Contracts.FormEvent;
using FormItem = update.Configuration.Contracts.FormItem;

namespace update.Configuration.UnitServices
{
    [UnitService(typeof(IFormService), typeof(Form), UnitType.Form)]
    internal sealed class FormService : UnitServiceBase<Form>, IFormService
    {
        /// <summary>
        /// Cached legacy form service, filled lazily by LegacyService on its first successful
        /// lookup.
        /// </summary>
        private ILegacyFormService _legacyFormService;

        public FormService()
            : base(UnitType.Form)
        {
        }

        private ILegacyFormService LegacyService
        {
            get
            {
                // While no IConfigurationSession is registered the field stays null, so the lookup
                // is retried on every later access and callers see null until it succeeds.
                if (_legacyFormService == null)
                {
                    var config = Services.TryGet<IConfigurationSession>();
                    if (config != null)
                    {
                        _legacyFormService = config.GetUnitService<ILegacyFormService>();
                    }
                }

                return _legacyFormService;
            }
        }

        public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
        {
            // Only current form entities are listed here; legacy forms are reached solely through
            // the fallback in GetUnit.
            IEnumerable<Entities.Form> query = Configuration.GetEntities<Entities.Form>(lookupOptions.ToEntityLookupOptions<Entities.Form>());
            return NamesToUids(query.Select(e => e.Name));
        }

        public override Form GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            // A current form entity wins. The legacy path is used only when BuildFormUnit returns
            // null, which also happens when the form's Kind 255 item is in the Deleted state.
            Form form = BuildFormUnit(unitName.UnitName, scope);
            if (form != null)
            {
                return form;
            }

            // Form unit not found. Check legacy forms
            var legacy = LegacyService?.GetUnit(UnitName.Create(UnitType.Form, unitName.UnitName), scope);
            // Null covers both a missing legacy form and a missing legacy service, because
            // LegacyService is read with the null-conditional operator.
            if (legacy == null)
            {
                return null;
            }

            // The converted legacy form is returned as produced by the converter and does not pass
            // through BuildFormUnit.
            var converter = new LegacyFormConverter(Services.TryGet<IConfigurationSession>(), legacy);
            return converter.Convert();
        }

        public void UpdateUnit(Form form, UnitHistoryInfo historyInfo)
        {
            // Going through CreateCommand keeps command construction in one place; historyInfo
            // must be set on the command before Execute runs.
            var cmd = CreateCommand<FormUpdateCommand>();
            cmd.Unit = form;
            cmd.HistoryInfo = historyInfo;
            cmd.Execute();
        }

        public override T CreateCommand<T>()
        {
            // Both the concrete command type and the generic update interface get a
            // FormUpdateCommand. The cast through object is needed because C# will not convert a
            // concrete class to a type parameter directly. Any other T goes to the base class.
            if (typeof(T) == typeof(FormUpdateCommand) || typeof(T) == typeof(IUpdateUnitCommand<Form>))
            {
                return (T) (object) new FormUpdateCommand(Services.Get<IConfigurationSession>());
            }

            return base.CreateCommand<T>();
        }

        private Form BuildFormUnit(string formName, UnitLookupOptions scope)
        {
            EntityLookupOptions<Entities.Form> lookupOptions = scope.ToEntityLookupOptions<Entities.Form>();

            Entities.Form entity;
            // A failed lookup and a null entity both give null, which lets GetUnit fall back to
            // the legacy form.
            if (!Configuration.TryGetByName(formName, lookupOptions, out entity))
            {
                return null;
            }

            if (entity == null)
            {
                return null;
            }

            return BuildFormUnit(entity, scope);
        }

        internal Form BuildFormUnit(Entities.Form entity, UnitLookupOptions scope)
        {
            var unit = new Form {UnitId = entity.Id, Name = entity.Name};
            // Init runs on the bare unit, before the loop fills Items and the form-level
            // attributes, events and options.
            unit.Init(Configuration, UnitType.Form, entity);

            var formItems = new List<FormItem>();
            foreach (Entities.FormItem itemEntity in entity.Items.ToEmptyIfNull())
            {
                FormAttributesByKind attrs = BuildAttributeUnits(itemEntity.Attributes);
                // Events are materialized once here, so the same array can go either to the form
                // itself or to a single item.
                FormEvent[] events = BuildEventUnits(itemEntity.Events).ToArrayOrNull();

                ProcessState state = ProcessState.None;
                // Only items with a non-negative ProcessId get a process state. The others keep
                // None, so they are never treated as Deleted.
                if (itemEntity.ProcessId >= 0)
                {
                    state = itemEntity.GetEntityState(Services);
                    // Without any item attributes the entity state stands. Otherwise the state is
                    // combined with scope.State and the value of the first attribute whose key
                    // matches "processState" exactly, using an ordinal, case-sensitive comparison.
                    if (attrs.ItemAttributes != null)
                    {
                        Contracts.FormAttribute processStateAttribute = attrs.ItemAttributes.FirstOrDefault(
                                a => string.CompareOrdinal(a.Key, "processState") == 0);
                        string errorMessage;
                        state = ProcessTools.GetEffectiveState(state, scope.State, processStateAttribute == null ? null : processStateAttribute.Value, out errorMessage);
                    }
                }

                // The Kind 255 item is never added to Items; its attributes, events and options
                // are copied onto the form unit instead. If several such items exist, the last
                // one's values overwrite the earlier ones.
                if (itemEntity.Kind == 255)
                {
                    if (state == ProcessState.Deleted)
                    {
                        // A deleted Kind 255 item discards the whole form, not just that item.
                        return null;
                    }

                    unit.DomElementAttributes = attrs.DomElementAttributes.ToArrayOrNull();
                    unit.StyleAttributes = attrs.CssStyleAttributes.ToArrayOrNull();
                    unit.Events = events;
                    // Null Options leaves unit.Options as it was rather than wrapping a null
                    // string.
                    if (itemEntity.Options != null)
                    {
                        unit.Options = new RawXmlString(itemEntity.Options);
                    }

                    continue;
                }

                // Deleted ordinary items are dropped. Every other state, including None, is kept
                // and copied into ProcessState.
                if (state == ProcessState.Deleted)
                {
                    continue;
                }

                // Kind is cast straight to FormItemType, so every value other than 255 becomes an
                // item type without further checks.
                var type = (FormItemType) itemEntity.Kind;
                formItems.Add(new FormItem
                              {
                                  ItemId = itemEntity.Name,
                                  Type = itemEntity.ItemClass,
                                  ItemType = type,
                                  ProcessState = state,
                                  Options = new RawXmlString(itemEntity.Options),
                                  Binding = new RawXmlString(itemEntity.Binding),
                                  ProcessId = itemEntity.ProcessId,
                                  DomElementAttributes = attrs.DomElementAttributes.ToArrayOrNull(),
                                  StyleAttributes = attrs.CssStyleAttributes.ToArrayOrNull(),
                                  Events = events
                              });
            }

            unit.Items = formItems.ToArrayOrNull();
            return unit;
        }

        /// <summary>
        /// Always returns a holder, but each list stays null until an attribute of its kind
        /// appears. Example: kinds [0, 2, 2, 5] give one DOM attribute, two item attributes, a null
        /// CSS list, and the kind 5 attribute is dropped.
        /// </summary>
        [NotNull]
        private static FormAttributesByKind BuildAttributeUnits(IEnumerable<Entities.FormAttribute> entities)
        {
            IList<Contracts.FormAttribute> domElementAttributes = null;
            IList<Contracts.FormAttribute> cssStyleAttributes = null;
            IList<Contracts.FormAttribute> itemAttributes = null;

            if (entities != null)
            {
                foreach (Entities.FormAttribute attrEntity in entities)
                {
                    var attrNew = new Contracts.FormAttribute(attrEntity.Key, attrEntity.Value);

                    // Kind 0 goes to DOM element attributes, 1 to CSS style attributes and 2 to
                    // item attributes; any other kind is ignored.
                    switch (attrEntity.Kind)
                    {
                        case 0:
                            if (domElementAttributes == null)
                            {
                                domElementAttributes = new List<Contracts.FormAttribute>();
                            }

                            domElementAttributes.Add(attrNew);
                            break;

                        case 1:
                            if (cssStyleAttributes == null)
                            {
                                cssStyleAttributes = new List<Contracts.FormAttribute>();
                            }

                            cssStyleAttributes.Add(attrNew);
                            break;

                        case 2:
                            if (itemAttributes == null)
                            {
                                itemAttributes = new List<Contracts.FormAttribute>();
                            }

                            itemAttributes.Add(attrNew);
                            break;
                    }
                }
            }

            return new FormAttributesByKind
                   {
                       CssStyleAttributes = cssStyleAttributes,
                       DomElementAttributes = domElementAttributes,
                       ItemAttributes = itemAttributes
                   };
        }

        /// <summary>
        /// Returns a lazy query, not a list, and null when there are no event entities. HandlerType
        /// is cast to FormEventHandlerType without checking.
        /// </summary>
        private static IEnumerable<FormEvent> BuildEventUnits(IEnumerable<Entities.FormEvent> eventEntities)
        {
            return eventEntities == null
                       ? null
                       : eventEntities.Select(e => new FormEvent {EventName = e.EventName, Handler = e.Handler, HandlerType = (FormEventHandlerType) e.HandlerType});
        }

        /// <summary>
        /// ItemAttributes is read only for the processState lookup; FormItem receives just the DOM
        /// and style lists.
        /// </summary>
        private class FormAttributesByKind
        {
            public IList<Contracts.FormAttribute> DomElementAttributes { get; set; }
            public IList<Contracts.FormAttribute> CssStyleAttributes { get; set; }
            public IList<Contracts.FormAttribute> ItemAttributes { get; set; }
        }
    }
}
