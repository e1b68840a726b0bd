/*
 * Builds ProcessAsk contract units from the ProcessAsk entities reachable through EntityHierarchy,
 * and reports which table captions and texts a built unit depends on. GetUnit passes the requested
 * name and lookup scope to the public BuildUnit, which finds the entity and hands the scope's
 * State to the private BuildUnit as the outer state. That builder merges the outer state with each
 * item's own state, drops hidden items and maps the rest to contract items. GetDependentUnits then
 * reads those built items rather than the entities.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Extensions;
using update.Configuration.Lib;
using update.Configuration.Units;
using ProcessAsk = update.Configuration.Contracts.ProcessAsk;
using ProcessAskItem = update.Configuration.Contracts.ProcessAskItem;
using ProcessAskItemType = update.Configuration.Contracts.ProcessAskItemType;

namespace update.Configuration.UnitServices
{
    /// <summary>
    /// Exposes user prompts whose items can be texts, buttons and other item types.
    /// </summary>
    [UnitService(typeof(IProcessAskService), typeof(ProcessAsk), UnitType.ProcessAsk)]
    class ProcessAskService : UnitServiceBase<ProcessAsk>, IProcessAskService
    {
        public ProcessAskService()
            : base(UnitType.ProcessAsk)
        { }

        #region UnitService

        /// <summary>
        /// Uids come from the names of every ProcessAsk entity that the converted lookup options
        /// reach, so the listing and GetUnit resolve against the same scope rules.
        /// </summary>
        public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
        {
            return NamesToUids(EntityHierarchy
                .GetEntities<Entities.ProcessAsk>(Configuration, UnitTools.ToEntityLookupOptions<Entities.ProcessAsk>(lookupOptions))
                .Select(e => e.Name));
        }

        public override ProcessAsk GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            // Passing this service rather than only its Configuration gives the builder access to
            // Services, which each item needs to work out its own state.
            return BuildUnit(this, unitName.UnitName, scope);
        }

        public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
        {
            var del = new UnitNameCollection();

            var ask = unit as ProcessAsk;
            // Units that are not a ProcessAsk yield null rather than an empty collection.
            if (ask == null)
                return null;

            if (ask.Items != null)
            {
                // Both checks run per item, so an item that has a table caption and a text adds
                // two dependencies.
                var config = Configuration;
                foreach (var askItem in ask.Items)
                {
                    // 'TableCaptionName'
                    if (!string.IsNullOrEmpty(askItem.TableCaptionName))
                        UnitServiceTools.AddDependentTableCaption(del, askItem.TableCaptionName);

                    // 'Text'
                    if (askItem.Text != null)
                        UnitServiceTools.AddDependentText(config, del, askItem.Text);
                }
            }

            return del;
        }

        #endregion

        #region Build

        public static ProcessAsk BuildUnit(UnitServiceBase unitService, string name, UnitLookupOptions scope)
        {
            Entities.ProcessAsk entity;
            // A name not found under the converted scope yields null instead of a unit.
            if (!EntityHierarchy.TryGetByName(unitService.Configuration, name, UnitTools.ToEntityLookupOptions<Entities.ProcessAsk>(scope), out entity))
                return null;

            // The lookup scope's State becomes outerState, so the same entity can come out with
            // different items depending on the scope it was requested in.
            return BuildUnit(unitService, entity, scope.State);
        }

        /// <summary>
        /// outerState is combined with each item's own state, so an outer state can hide every item
        /// of the prompt.
        /// </summary>
        static ProcessAsk BuildUnit(UnitServiceBase unitService, Entities.ProcessAsk entity, ProcessState outerState = ProcessState.Visible)
        {
            // Configuration is read once and reused for every text and action built below.
            var config = unitService.Configuration;

            var unit = new ProcessAsk
            {
                GetName = 0,
                UnitId = entity.Id,
                Name = entity.Name,
                Description = entity.Description,
            };
            // Init is given the unit after its name, id and description are already set.
            UnitTools.Init(unit, config, UnitType.ProcessAsk, entity);

            // Each kept item's ItemType is a plain cast from the entity value, and its Action is
            // built with the merged item state, not the entity's own state.
            var items = entity.Items;
            // With no entity items, Items keeps its default; when every item is hidden, Items
            // becomes an empty array.
            if (items != null && items.Count > 0)
                unit.Items = items
                    .Select(item => new
                    {
                        item,
                        itemState = ProcessTools.Or(outerState, item.GetEntityState(unitService.Services))
                    })
                    .Where(a => a.itemState != ProcessState.Hidden)
                    .Select(a => new ProcessAskItem
                    {
                        EventNr = a.item.EventNo,
                        Text = TextTools.BuildTextEntry(config, a.item.TextGroupId, a.item.TextId),
                        MaxRows = a.item.MaxRows,
                        Nr = a.item.ProcessAskItemId,
                        Parameters = a.item.Parameters,
                        ItemType = (ProcessAskItemType)a.item.ItemType,
                        TableCaptionName = a.item.TableCaptionName,
                        Action = ActionTools.BuildActionUnit(config, a.item.ActionId, a.itemState),
                        State = a.itemState
                    })
                    .ToArray();

            // Returns the unit even when every item was filtered out.
            return unit;
        }

        #endregion
    }
}
