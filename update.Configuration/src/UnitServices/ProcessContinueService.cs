/*
 * Builds ProcessContinue contract units from entities looked up by name, lists their uids,
 * collects the texts and actions they depend on, and can recast a built unit as an equivalent
 * ProcessAsk. The private BuildUnit maps the display text, plus every option whose ActionId is
 * positive, into an Options array that keeps one slot per entity option. GetDependentUnits and
 * ToProcessAsk both read that array and skip its null slots. No process state is applied anywhere
 * in these builders: scope only decides where the entity is looked up.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Configuration.Units;
using ProcessAsk = update.Configuration.Contracts.ProcessAsk;
using ProcessAskItem = update.Configuration.Contracts.ProcessAskItem;
using ProcessContinue = update.Configuration.Contracts.ProcessContinue;
using ProcessContinueOption = update.Configuration.Contracts.ProcessContinueOption;
using ProcessAskItemType = update.Configuration.Contracts.ProcessAskItemType;

namespace update.Configuration.UnitServices
{
    /// <summary>
    /// Exposes continue prompts: a display text with a list of options, each tied to an action.
    /// </summary>
    [UnitService(typeof(IProcessContinueService), typeof(ProcessContinue), UnitType.ProcessContinue)]
    class ProcessContinueService : UnitServiceBase<ProcessContinue>, IProcessContinueService
    {
        public ProcessContinueService() : base(UnitType.ProcessContinue) { }

        #region UnitService

        public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
        {
            return NamesToUids(EntityHierarchy
                .GetEntities<Entities.ProcessContinue>(Configuration, UnitTools.ToEntityLookupOptions<Entities.ProcessContinue>(lookupOptions))
                .Select(e => e.Name));
        }

        public override ProcessContinue GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            // Only Configuration is passed, since the continue builders need no other service.
            return BuildUnit(Configuration, unitName.UnitName, scope);
        }

        public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
        {
            // Like the ProcessAsk service, an unrelated unit type gives null rather than an empty
            // collection.
            var processContinue = unit as ProcessContinue;
            if (processContinue == null)
                return null;

            var config = Configuration;
            var del = new UnitNameCollection();

            // 'DisplayText'
            if (processContinue.DisplayText != null)
                UnitServiceTools.AddDependentText(config, del, processContinue.DisplayText);

            // 'Option'
            if (processContinue.Options != null)
                foreach (var option in processContinue.Options)
                {
                    // Null entries left by BuildUnit are skipped.
                    if (option != null)
                        UnitServiceTools.AddDependentAction(del, option.Action);
                }

            // Options whose action is null are still passed to AddDependentAction, so the helper
            // must handle that case.
            return del;
        }

        /// <summary>
        /// Turns the display text into a leading text item and each option into a button. Button Nr
        /// counts from 0 in list order; option.Nr and SortNr are not carried over.
        /// </summary>
        public ProcessAsk ToProcessAsk(ProcessContinue unit)
        {
            // Order matters for display: the text item, when present, always comes before every
            // button.
            var items = new List<ProcessAskItem>();

            var displayText = unit.DisplayText;
            if (displayText != null)
                items.Add(new ProcessAskItem
                {
                    Text = displayText,
                    ItemType = ProcessAskItemType.Text
                });

            if (unit.Options != null)
            {
                // n advances only for non-null options, so for Options [option, null, option] the
                // two buttons get Nr 0 and 1, with no gap.
                var n = 0;
                foreach (var option in unit.Options)
                {
                    if (option == null)
                        continue;
                    var item = new ProcessAskItem
                    {
                        Nr = n++,
                        ItemType = ProcessAskItemType.Button,
                        Text = option.Text,
                        Action = option.Action
                    };
                    items.Add(item);
                }
            }

            // The result carries only its UnitType and Items; no name or UnitId is copied from the
            // continue unit.
            return new ProcessAsk
            {
                UnitType = UnitType.ProcessAsk,
                Items = items.ToArray()
            };
        }

        #endregion

        #region Build

        /// <summary>
        /// This public entry always searches with ConfigurationHierarchy, so callers cannot narrow
        /// the lookup scope.
        /// </summary>
        public static ProcessContinue BuildUnit(IConfiguration config, string name)
        {
            // The cast fails for any IConfiguration that is not a Configuration.
            return BuildUnit((Configuration)config, name, UnitLookupOptions.ConfigurationHierarchy);
        }

        static ProcessContinue BuildUnit(IConfiguration config, string name, UnitLookupOptions scope)
        {
            Entities.ProcessContinue entity;
            // Returns null when no entity of that name is found under the converted scope.
            if (!EntityHierarchy.TryGetByName(config, name, UnitTools.ToEntityLookupOptions<Entities.ProcessContinue>(scope), out entity))
                return null;

            return BuildUnit(config, entity);
        }

        static ProcessContinue BuildUnit(IConfiguration config, Entities.ProcessContinue entity)
        {
            // The display text is built from the entity's own text group and id, separately from
            // each option's text.
            var unit = new ProcessContinue
            {
                DisplayText = TextTools.BuildTextEntry(config, entity.TextGroupId, entity.TextId),
                UnitId = entity.Id,
                Name = entity.Name
            };

            // A null or empty entity option list leaves Options null, not an empty array, so
            // readers must check for null before looping.
            var options = entity.Options;
            UnitTools.Init(unit, config, UnitType.ProcessContinue, entity);

            // The array matches the entity option count, but options with ActionId 0 or below
            // leave their slot null. For example, 3 options where the second has ActionId 0 give
            // [option, null, option].
            if (options != null && options.Count > 0)
            {
                unit.Options = new ProcessContinueOption[options.Count];
                for (int i = 0; i < unit.Options.Length; i++)
                {
                    var option = options[i];
                    // Options with ActionId 0 or below are skipped entirely, text included; their
                    // slot stays at the array default.
                    if (option.ActionId > 0)
                    {
                        // Unlike ProcessAsk items, the action is built without any state argument.
                        var action = Lib.ActionTools.BuildActionUnit(config, option.ActionId);

                        var unitOption = new ProcessContinueOption
                        {
                            Action = action,
                            Nr = option.ProcessContinueOptionId,
                            SortNr = option.SortOrder,
                            Text = TextTools.BuildTextEntry(config, option.TextGroupId, option.TextId)
                        };

                        // Storing by index i keeps each option at its entity position, which is
                        // why gaps appear as nulls instead of being compacted.
                        unit.Options[i] = unitOption;
                    }
                }
            }
            else
                unit.Options = null;

            // SortNr is copied but never used to reorder; Options stay in entity order.
            return unit;
        }

        #endregion
    }
}
