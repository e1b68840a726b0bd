/*
 * Builds WebConfigLayout units from layout entities and reports the texts and parameters a layout
 * depends on. Each tab's field names are resolved into full parameters through
 * WebConfigParameterService. This lookup always uses the configuration hierarchy. Fields that do
 * not resolve are dropped, and a tab with no resolved fields is dropped as well.
 */
namespace update.Configuration.UnitServices
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using update.Configuration.Contracts;
    using update.Configuration.Contracts.Services;
    using update.Configuration.Entities;
    using update.Configuration.Lib;
    using update.Configuration.Units;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;

    using WebConfigLayout = update.Configuration.Contracts.WebConfigLayout;
    using WebConfigParameter = update.Configuration.Contracts.WebConfigParameter;
    using WebConfigTab = update.Configuration.Contracts.WebConfigTab;

    [UnitService(typeof(IWebConfigLayoutService), typeof(WebConfigLayout), UnitType.WebConfigLayout)]
    internal sealed class WebConfigLayoutService : UnitServiceBase<WebConfigLayout>, IWebConfigLayoutService
    {
        public WebConfigLayoutService()
            : base(UnitType.WebConfigLayout)
        {
        }

        /// <summary>
        /// Yields one name-only uid per layout entity visible under the options.
        /// </summary>
        public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
        {
            var options = lookupOptions.ToEntityLookupOptions<Entities.WebConfigLayout>();
            var entities = EntityHierarchy.GetEntities<Entities.WebConfigLayout>(this.Configuration, options);
            return NamesToUids(entities.Select(e => e.Name));
        }

        public override WebConfigLayout GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            return BuildLayout(unitName.UnitName, scope);
        }

        public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
        {
            var layout = unit as WebConfigLayout;

            // Returns null, not an empty collection, for a non-layout unit or one without tabs.
            if (layout == null || layout.Tabs == null || layout.Tabs.Length == 0)
            {
                return null;
            }

            var cfg = this.Configuration;
            var res = new UnitNameCollection();

            foreach (var tab in layout.Tabs)
            {
                if (tab.TabLabel != null)
                {
                    // Each tab label counts as a text dependency; tabs without a label add nothing
                    // here.
                    UnitServiceTools.AddDependentText(cfg, res, tab.TabLabel);
                }

                if (tab.Fields != null && tab.Fields.Length > 0)
                {
                    foreach (var field in tab.Fields)
                    {
                        // Each field is recorded by name as a WebConfigParameter dependency.
                        UnitServiceTools.AddDependentUnit(res, UnitType.WebConfigParameter, field.Name);
                    }
                }
            }

            return res;
        }

        private WebConfigLayout BuildLayout(string layoutName, UnitLookupOptions options)
        {
            var config = this.Configuration;
            var eOpt = options.ToEntityLookupOptions<Entities.WebConfigLayout>();
            Entities.WebConfigLayout layoutEnt;

            // Returns null when no layout with this name is visible under the caller's options.
            if (EntityHierarchy.TryGetByName<Entities.WebConfigLayout>(config, layoutName, eOpt, out layoutEnt) == false)
            {
                return null;
            }

            return BuildLayout(layoutEnt);
        }

        /// <summary>
        /// Unlike the tree view build, this overload takes no lookup options and has no removal
        /// check.
        /// </summary>
        private WebConfigLayout BuildLayout(Entities.WebConfigLayout entity)
        {
            var cfg = this.Configuration;
            var retLayout = new WebConfigLayout { UnitId = entity.Id, Name = entity.Name };

            UnitTools.Init(retLayout, cfg, UnitType.WebConfigLayout, entity);

            var entTabs = entity.Tabs;

            if (entTabs != null && entTabs.Count > 0)
            {
                var tabs = new List<WebConfigTab>(entTabs.Count);

                foreach (var entTab in entTabs)
                {
                    var entTabItems = entTab.Fields;

                    if (entTabItems != null && entTabItems.Count > 0)
                    {
                        var tabItems = new List<WebConfigParameter>(entTabItems.Count);

                        foreach (var entTabItem in entTabItems)
                        {
                            // Parameters are resolved across the configuration hierarchy
                            // regardless of the options passed to GetUnit.
                            var paraItem = WebConfigParameterService.BuildParameter(this, entTabItem.Name, UnitLookupOptions.ConfigurationHierarchy);

                            if (paraItem != null)
                            {
                                tabItems.Add(paraItem);
                            }
                        }

                        // Example: a tab naming three fields where only one resolves keeps that
                        // one field; a tab where none resolve is left out entirely.
                        if (tabItems.Count > 0)
                        {
                            tabs.Add(new WebConfigTab { TabLabel = TextTools.BuildTextEntry(cfg, entTab.TextGroupId, entTab.TextId), Fields = tabItems.ToArray() }); 
                        }
                    }
                }

                // If every tab is dropped, Tabs becomes an empty array rather than null.
                retLayout.Tabs = entTabs.Count > 0 ? tabs.ToArray() : null;
            }

            return retLayout;
        }
    }
}
