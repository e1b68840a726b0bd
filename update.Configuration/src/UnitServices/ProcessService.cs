/*
 * Serves process units by reading a process entity and assembling a contract Process from its flat
 * list of ProcessItem rows. When no current process results, it falls back to a converted legacy
 * wizard process. Each row's ItemType string decides what it becomes: phase, condition, metric,
 * data provider or storage entry. ParentNr ties conditions and metrics to the phase whose Nr
 * matches, while a negative ParentNr marks process-level metrics. Each builder rescans the whole
 * item list with its own filter. Updates run through a ProcessUpdateCommand, and BuildGraph hands
 * a process to a ProcessGraphBuilder on the configuration session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Extensions;
using update.Configuration.Lib;
using update.Configuration.UnitServices.Commands;
using update.Configuration.UnitServices.LegacyWizardConversion;
using update.Configuration.Units;
using update.Lib.Contracts.Graphs;
using update.Lib.Extensions;
using Process = update.Configuration.Contracts.Process;

namespace update.Configuration.UnitServices
{
    [UnitService(typeof(IProcessService), typeof(Process), UnitType.Process)]
    internal sealed class ProcessService : UnitServiceBase<Process>, IProcessService
    {
        /// <summary>
        /// Cached wizard process service, filled lazily by LegacyService.
        /// </summary>
        private IWizardProcessService _legacyService;

        public ProcessService()
            : base(UnitType.Process)
        {
        }

        private IWizardProcessService LegacyService
        {
            get
            {
                // Without an IConfigurationSession the field stays null and the lookup is tried
                // again on the next access.
                if (_legacyService == null)
                {
                    var config = Services.TryGet<IConfigurationSession>();
                    if (config != null)
                    {
                        _legacyService = config.GetUnitService<IWizardProcessService>();
                    }
                }

                return _legacyService;
            }
        }

        public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
        {
            // Lists current process entities only; wizard processes are not included.
            IEnumerable<Entities.Process> query = Configuration.GetEntities<Entities.Process>(lookupOptions.ToEntityLookupOptions<Entities.Process>());
            return NamesToUids(query.Select(e => e.Name));
        }

        public Process GetProcessFromLegacy(string unitName, UnitLookupScope scope)
        {
            // The same name is looked up under the WizardProcess unit type. Null results both when
            // the service is unavailable and when no such wizard exists.
            var legacy = LegacyService?.GetUnit(UnitName.Create(UnitType.WizardProcess, unitName), scope);
            if (legacy == null)
            {
                return null;
            }

            var converter = new LegacyProcessConverter(Services.TryGet<IConfigurationSession>(), legacy);
            return converter.Convert();
        }

        public override Process GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            // The builder returns null for a missing entity and for a Deleted state; either case
            // sends the lookup to the wizard fallback.
            Process process = BuildProcessUnit(unitName.UnitName, scope);
            if (process != null)
            {
                return process;
            }

            // Process unit not found. Check wizard processes
            return GetProcessFromLegacy(unitName.UnitName, (UnitLookupScope) scope);
        }

        public void UpdateUnit(Process process)
        {
            // Unlike form updates, no history info is attached before Execute.
            var cmd = CreateCommand<ProcessUpdateCommand>();
            cmd.Unit = process;
            cmd.Execute();
        }

        public override T CreateCommand<T>()
        {
            // Both the concrete type and the generic update interface get a ProcessUpdateCommand,
            // cast through object as C# requires for a type parameter; other types go to the base
            // class.
            if (typeof(T) == typeof(ProcessUpdateCommand) || typeof(T) == typeof(IUpdateUnitCommand<Process>))
            {
                return (T) (object) new ProcessUpdateCommand(Services.Get<IConfigurationSession>());
            }

            return base.CreateCommand<T>();
        }

        public Graph BuildGraph(Process process)
        {
            if (process == null)
            {
                throw new ArgumentNullException("process");
            }

            // A new builder is created on the configuration session for each call.
            var builder = new ProcessGraphBuilder(Services.Get<IConfigurationSession>());
            return builder.Build(process);
        }

        private Process BuildProcessUnit(string name, UnitLookupOptions scope)
        {
            EntityLookupOptions<Entities.Process> lookupOptions = scope.ToEntityLookupOptions<Entities.Process>();

            Entities.Process entity;
            if (!Configuration.TryGetByName(name, lookupOptions, out entity))
            {
                return null;
            }

            // A failed lookup and a null entity both give null, so GetUnit can try the legacy
            // path.
            if (entity == null)
            {
                return null;
            }

            // Only the scope's State is passed on, as the outer state that the entity's own state
            // is combined with.
            return BuildProcessUnit(entity, scope.State);
        }

        internal Process BuildProcessUnit(Entities.Process entity, ProcessState outerState)
        {
            // The entity's state is combined with the outer state through Or. A Deleted result
            // discards the whole process, and GetUnit then falls back to the wizard.
            ProcessState state = entity.GetEntityState(Services).Or(outerState);
            if (state == ProcessState.Deleted)
            {
                return null;
            }

            IConfiguration config = Configuration;

            var unit = new Process
                       {
                           Name = entity.Name,
                           Flags = (ProcessFlags) entity.Flags,
                           Description = entity.Description,
                           StepName = entity.StepName,
                           HelpText = config.BuildTextEntry(entity.HelpTextGroupId, entity.HelpTextId),
                           State = state,
                           Header = entity.Header
                       };
            // Process-level metrics are the "metric" rows with a negative ParentNr. Example: a
            // metric row with ParentNr -1 lands here, while one with ParentNr 2 goes to the phase
            // whose Nr is 2.
            unit.Metrics = BuildMetricUnits(config, entity, it => it.ParentNr < 0 && it.ItemType == "metric");
            unit.StorageEntries = BuildStorageEntryUnits(entity);
            unit.DataProviders = BuildDataProviderUnits(config, entity);
            unit.Phases = BuildPhaseUnits(config, entity);
            // Init runs only after every part of the unit has been assigned.
            unit.Init(Configuration, UnitType.Process, entity);
            return unit;
        }

        private static ProcessPhase[] BuildPhaseUnits(IConfiguration config, Entities.Process entity)
        {
            IEntityCollection<ProcessItem> items = entity.Items;
            // A null item collection gives null, while items without any phase rows give an empty
            // array. The same holds for every builder below.
            if (items == null)
            {
                return null;
            }

            var result = new List<ProcessPhase>();
            foreach (ProcessItem itemEntity in items.Where(it => it.ItemType == "phase"))
            {
                // The predicates below compare each row's ParentNr with this number. For example,
                // phase Nr 2 collects "condition-activate", "condition-can-activate" and "metric"
                // rows whose ParentNr is 2.
                int nr = itemEntity.Nr;
                result.Add(new ProcessPhase
                           {
                               Name = itemEntity.Name,
                               Description = itemEntity.Description,
                               Flags = (ProcessPhaseFlags) itemEntity.Flags,
                               Nr = nr,
                               ProcessId = itemEntity.ProcessId,
                               StepName = itemEntity.StepName,
                               View = itemEntity.View,
                               Text = config.BuildTextEntry(itemEntity.TextGroupId, itemEntity.TextId),
                               HelpText = config.BuildTextEntry(itemEntity.HelpTextGroupId, itemEntity.HelpTextId),
                               ActivateConditions = BuildConditionUnits(entity, it => it.ItemType == "condition-activate" && it.ParentNr == nr),
                               CanActivateConditions = BuildConditionUnits(entity, it => it.ItemType == "condition-can-activate" && it.ParentNr == nr),
                               Metrics = BuildMetricUnits(config, entity, it => it.ItemType == "metric" && it.ParentNr == nr)
                           });
            }

            return result.ToArray();
        }

        /// <summary>
        /// Shared by both condition lists; the caller's predicate chooses the condition type and
        /// the parent phase.
        /// </summary>
        private static ProcessCondition[] BuildConditionUnits(Entities.Process entity, Func<ProcessItem, bool> predicate)
        {
            IEntityCollection<ProcessItem> items = entity.Items;
            if (items == null)
            {
                return null;
            }

            var result = new List<ProcessCondition>();
            foreach (ProcessItem itemEntity in items.Where(predicate))
            {
                result.Add(new ProcessCondition
                           {
                               DataProvider = itemEntity.DataProvider,
                               Expression = itemEntity.Expression,
                               ExpressionType = itemEntity.ExpressionType
                           });
            }

            return result.ToArray();
        }

        private static ProcessDataProvider[] BuildDataProviderUnits(IConfiguration config, Entities.Process entity)
        {
            IEntityCollection<ProcessItem> items = entity.Items;
            if (items == null)
            {
                return null;
            }

            var result = new List<ProcessDataProvider>();
            foreach (ProcessItem itemEntity in items.Where(it => it.ItemType == "data-provider"))
            {
                result.Add(new ProcessDataProvider
                           {
                               Name = itemEntity.Name,
                               Action = config.BuildActionUnit(itemEntity.ActionId, ProcessState.Normal, ProcessState.Normal)
                           });
            }

            return result.ToArray();
        }

        private static ProcessStorageEntry[] BuildStorageEntryUnits(Entities.Process entity)
        {
            IEntityCollection<ProcessItem> items = entity.Items;
            if (items == null)
            {
                return null;
            }

            var result = new List<ProcessStorageEntry>();
            // Storage entries are taken from every "storage" row, with no ParentNr filter.
            foreach (ProcessItem itemEntity in items.Where(it => it.ItemType == "storage"))
            {
                result.Add(new ProcessStorageEntry
                           {
                               DataProvider = itemEntity.DataProvider,
                               Expression = itemEntity.Expression,
                               ExpressionType = itemEntity.ExpressionType,
                               Name = itemEntity.Name
                           });
            }

            return result.ToArray();
        }

        /// <summary>
        /// The predicate alone decides whether process-level or phase-level metrics are collected;
        /// help text comes from the row's text group and id.
        /// </summary>
        private static ProcessMetric[] BuildMetricUnits(IConfiguration config, Entities.Process entity, Func<ProcessItem, bool> predicate)
        {
            IEntityCollection<ProcessItem> items = entity.Items;
            if (items == null)
            {
                return null;
            }

            var result = new List<ProcessMetric>();
            foreach (ProcessItem itemEntity in items.Where(predicate))
            {
                result.Add(new ProcessMetric
                           {
                               DataProvider = itemEntity.DataProvider,
                               Expression = itemEntity.Expression,
                               ExpressionType = itemEntity.ExpressionType,
                               View = itemEntity.View,
                               HelpText = config.BuildTextEntry(itemEntity.HelpTextGroupId, itemEntity.HelpTextId)
                           });
            }

            return result.ToArray();
        }
    }
}
