/*
 * Turns Wizard configuration entities into WizardProcess units and reports the units a process
 * depends on. Lookups by name or by scope go through EntityHierarchy with options converted from
 * UnitLookupOptions, and every match is passed to the private builder, which copies the entity's
 * fields, builds the headline text, loads the named attribute list and finally runs
 * UnitTools.Init. Dependencies are the attribute list, the start step and the headline text.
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
    using update.Lib.Logging;

    /// <summary>
    /// WizardProcess IUnitService
    /// </summary>
    [UnitService(typeof(IWizardProcessService), typeof(WizardProcess), UnitType.WizardProcess)]
    internal sealed class WizardProcessService : UnitServiceBase<WizardProcess>, IWizardProcessService
    {
        public WizardProcessService()
            : base(UnitType.WizardProcess)
        {
        }

        #region IUnitService<WizardProcess> Members

        /// <inheritdoc />
        public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions) 
        {
            // Only entity names are used to build the uids; no units are built here.
            EntityLookupOptions<Wizard> options = lookupOptions.ToEntityLookupOptions<Wizard>();
            IEnumerable<Wizard> entities = EntityHierarchy.GetEntities<Wizard>(Configuration, options);
            return NamesToUids(entities.Select(e => e.Name));
        }
        
        /// <inheritdoc />
        public override WizardProcess GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            return BuildWizardProcess(Configuration, unitName.UnitName, scope);
        }

        /// <inheritdoc />
        public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit) 
        {
            WizardProcess wizardProcess = unit as WizardProcess;
            // Units of any other class give null rather than an empty collection.
            if (wizardProcess == null) return null;
            IConfiguration config = Configuration;
            UnitNameCollection units = new UnitNameCollection();
            if (!String.IsNullOrEmpty(wizardProcess.AttributeListName))
            {
                UnitServiceTools.AddDependentAttributeList(units, wizardProcess.AttributeListName, null);
            }
            // The start step is a one-part WizardStep name; an empty step name adds nothing.
            UnitServiceTools.AddDependentUnit(units, UnitType.WizardStep, wizardProcess.StartStepName);
            if (wizardProcess.Headline != null)
            {
                UnitServiceTools.AddDependentText(config, units, wizardProcess.Headline);
            }
            return units;
        }

        #endregion

        public static WizardProcess BuildWizardProcess(IConfiguration config, string name, UnitLookupOptions scope)
        {
            // The direct cast requires the concrete Configuration class; any other IConfiguration
            // implementation throws InvalidCastException. A name not found in the scope gives
            // null.
            Configuration configuration = (Configuration)config;
            EntityLookupOptions<Wizard> options = scope.ToEntityLookupOptions<Wizard>();
            Wizard entity;
            if (!EntityHierarchy.TryGetByName<Wizard>(configuration, name, options, out entity))
            {
                return null;
            }
            return BuildWizardProcess(configuration, entity);
        }

        public static IEnumerable<WizardProcess> BuildWizardProcesses(IConfiguration config)
        {
            Configuration configuration = (Configuration)config;
            EntityLookupOptions<Wizard> options = UnitLookupOptions.ConfigurationHierarchy.ToEntityLookupOptions<Wizard>();
            // The scope is fixed to the configuration hierarchy. Select is deferred, so units are
            // built only when the result is enumerated, and again on each enumeration.
            return EntityHierarchy.GetEntities<Wizard>(configuration, options).Select(entity => BuildWizardProcess(configuration, entity));
        }

        private static WizardProcess BuildWizardProcess(IConfiguration config, Wizard entity)
        {
            WizardProcess wizard = new WizardProcess 
            { 
                Headline = config.BuildTextEntry(entity.LabelTextGroupId, entity.LabelTextId),
                HelpId = entity.HelpId 
            };
            wizard.UnitId = entity.Id;
            wizard.Name = entity.Name;
            wizard.StartStepName = entity.WizardStepName;
            wizard.InitialEvent = entity.InitialEventNo;
            wizard.AttributeListName = entity.AttributeListName;
            wizard.Description = entity.Description; 
            // get attribute list if an attribute list is specified
            if (!String.IsNullOrEmpty(wizard.AttributeListName))
            {
                // The attribute list is built only when a name is set; otherwise AttributeList
                // stays unset.
                wizard.AttributeList = AttributeListService.BuildAttributeList(config, wizard.AttributeListName);
            }
            // Runs after all fields are copied, on the finished unit.
            UnitTools.Init(wizard, config, UnitType.WizardProcess, entity);
            return wizard;
        }
    }
}
