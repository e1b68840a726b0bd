/*
 * Serves process step units. A step is built from its configuration entity, and only when no
 * entity is found is it produced by converting a legacy wizard step of the same name. BuildUnit
 * assembles the step from the entity's action and help text and from its items, which are split by
 * ItemType into data providers, dispatchers and validators. Updates go through the
 * ProcessStepUpdateCommand that CreateCommand hands out. BuildGraph passes a step to a fresh
 * ProcessGraphBuilder to chart the steps reachable through its dispatchers.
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
using ProcessStep = update.Configuration.Contracts.ProcessStep;

namespace update.Configuration.UnitServices
{
    [UnitService(typeof(IProcessStepService), typeof(ProcessStep), UnitType.ProcessStep)]
    internal sealed class ProcessStepService : UnitServiceBase<ProcessStep>, IProcessStepService
    {
        private IWizardStepService _legacyService;

        public ProcessStepService() : base(UnitType.ProcessStep)
        {
        }

        private IWizardStepService LegacyService
        {
            // When there is no session, or it yields no wizard step service, nothing is cached and
            // the lookup is retried on the next access; callers must therefore handle null.
            get
            {
                if (_legacyService == null)
                {
                    var session = Services.TryGet<IConfigurationSession>();
                    if (session != null)
                        _legacyService = session.GetUnitService<IWizardStepService>();
                }

                return _legacyService;
            }
        }

        public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
        {
            // Lists only entity names; legacy wizard steps that GetUnit could still convert are
            // not included here.
            var steps = EntityHierarchy.GetEntities(Configuration, lookupOptions.ToEntityLookupOptions<Entities.ProcessStep>());
            return NamesToUids(steps.Select(e => e.Name));
        }

        public override ProcessStep GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            var processStep = BuildUnit(unitName.UnitName, scope);
            if (processStep != null)
                return processStep;

            return GetConvertedLegacyUnit(unitName.UnitName, scope);
        }

        public ProcessStep GetConvertedLegacyUnit(string wizardStepName, UnitLookupOptions scope)
        {
            string arguments = null;
            // Text after the first '@' is passed to the converter as arguments. For example,
            // "Intro@mode=fast" looks up wizard step "Intro" with arguments "mode=fast", and any
            // later '@' characters stay in the arguments. With no '@', the arguments stay null.
            var idxArgCutOff = wizardStepName.IndexOf('@');
            if (idxArgCutOff >= 0)
            {
                // strip arguments
                arguments = wizardStepName.Substring(idxArgCutOff + 1);
                wizardStepName = wizardStepName.Substring(0, idxArgCutOff);
            }

            // Returns null rather than throwing when no legacy service is available or no wizard
            // step has that name.
            var legacyService = LegacyService;
            if (legacyService == null)
                return null;

            var wizardStep = legacyService.GetUnit(UnitName.Create(UnitType.WizardStep, wizardStepName), scope);
            if (wizardStep == null)
                return null;

            var converter = new LegacyProcessStepConverter(Services.TryGet<IConfigurationSession>(), wizardStep)
            {
                Arguments = arguments
            };

            return converter.Convert();
        }

        public void UpdateUnit(ProcessStep processStep)
        {
            // Uses the same command that CreateCommand returns for
            // IUpdateUnitCommand<ProcessStep>, so both routes update the step the same way.
            var command = CreateCommand<ProcessStepUpdateCommand>();
            command.Unit = processStep;
            command.Execute();
        }

        public override T CreateCommand<T>()
        {
            // A request for either the concrete command type or the generic update interface
            // yields a ProcessStepUpdateCommand. The cast goes through object because a concrete
            // class cannot be cast to a generic T directly. All other command types are left to
            // the base class.
            if (typeof(T) == typeof(ProcessStepUpdateCommand) || typeof(T) == typeof(IUpdateUnitCommand<ProcessStep>))
            {
                return (T)(object)new ProcessStepUpdateCommand(Services.Get<IConfigurationSession>());
            }

            return base.CreateCommand<T>();
        }

        public Graph BuildGraph(ProcessStep step)
        {
            if (step == null)
                throw new ArgumentNullException("step");

            // A new builder is created per call because the builder's visited-step map persists
            // across its Build calls.
            var builder = new ProcessGraphBuilder(Services.Get<IConfigurationSession>());
            return builder.Build(step);
        }

        private ProcessStep BuildUnit(string formName, UnitLookupOptions scope)
        {
            var entityOptions = scope.ToEntityLookupOptions<Entities.ProcessStep>();
            Entities.ProcessStep entity;

            // Returning null here, whether the name is not found or maps to a null entity, makes
            // GetUnit fall back to legacy conversion.
            if (!EntityHierarchy.TryGetByName(Configuration, formName, entityOptions, out entity))
                return null;

            if (entity != null)
                return BuildUnit(entity, scope.State);

            return null;
        }

        internal ProcessStep BuildUnit(Entities.ProcessStep entity, ProcessState outerState)
        {
            var state = entity.GetEntityState(Services);

            var config = Configuration;
            // The action is built from both the entity's own state and the enclosing outerState;
            // its resulting State drives the skip handling below.
            var action = ActionTools.BuildActionUnit(config, entity.ActionId, state, outerState);

            if (action != null && action.State == ProcessState.Skip)
            {
                // We need to force skip on the wizard step, otherwise we may leave
                // out some helper steps.
                state = ProcessState.Skip;
                action = null;
            }

            var procStep = new ProcessStep
            {
                Name = entity.Name,
                Description = entity.Description,
                Action = action,
                HelpText = TextTools.BuildTextEntry(config, entity.HelpTextGroupId, entity.HelpTextId),
                State = state,
                DataProviders = BuildDataProviderUnits(config, entity),
                Dispatchers = BuildDispatcherUnits(config, entity),
                Validators = BuildValidatorUnits(config, entity)
            };

            procStep.Init(Configuration, UnitType.Process, entity);
            return procStep;
        }

        /// <summary>
        /// Items of type "dispatcher" become dispatchers in their stored order, which is the order
        /// in which ProcessGraphBuilder follows their targets. Each dispatcher action is built with
        /// InProgress as both its own and its outer state. Null Items yields null, while Items with
        /// no dispatchers yields an empty array.
        /// </summary>
        private static ProcessStepDispatcher[] BuildDispatcherUnits(IConfiguration config, Entities.ProcessStep entity)
        {
            var items = entity.Items;
            if (items == null)
                return null;

            var result = new List<ProcessStepDispatcher>();
            foreach (var dispatcherEntity in items.Where(it => it.ItemType == "dispatcher"))
            {
                result.Add(new ProcessStepDispatcher
                {
                    DataProvider = dispatcherEntity.DataProvider,
                    Expression = dispatcherEntity.Expression,
                    ExpressionType = dispatcherEntity.ExpressionType,
                    StepName = dispatcherEntity.StepName,
                    Action = ActionTools.BuildActionUnit(config, dispatcherEntity.ActionId, ProcessState.InProgress, ProcessState.InProgress),
                    Text = TextTools.BuildTextEntry(config, dispatcherEntity.TextGroupId, dispatcherEntity.TextId)
                });
            }

            return result.ToArray();
        }

        /// <summary>
        /// Same pattern for "data-provider" items: each keeps its name, and its action is built
        /// with InProgress as both states. Null Items gives null and no matches give an empty
        /// array.
        /// </summary>
        private static ProcessDataProvider[] BuildDataProviderUnits(IConfiguration config, Entities.ProcessStep entity)
        {
            var items = entity.Items;
            if (items == null)
                return null;

            var result = new List<ProcessDataProvider>();
            foreach (var providerEntity in items.Where(it => it.ItemType == "data-provider"))
            {
                result.Add(new ProcessDataProvider
                {
                    Name = providerEntity.Name,
                    Action = ActionTools.BuildActionUnit(config, providerEntity.ActionId, ProcessState.InProgress, ProcessState.InProgress)
                });
            }

            return result.ToArray();
        }

        /// <summary>
        /// "validator" items become validators whose error text comes from the item's text group
        /// and text ids; unlike the other item kinds, no action is built for them.
        /// </summary>
        private static ProcessStepValidator[] BuildValidatorUnits(IConfiguration config, Entities.ProcessStep entity)
        {
            var items = entity.Items;
            if (items == null)
                return null;

            var result = new List<ProcessStepValidator>();
            foreach (var validatorEntity in items.Where(it => it.ItemType == "validator"))
            {
                result.Add(new ProcessStepValidator
                {
                    DataProvider = validatorEntity.DataProvider,
                    Expression = validatorEntity.Expression,
                    ExpressionType = validatorEntity.ExpressionType,
                    ErrorText = TextTools.BuildTextEntry(config, validatorEntity.TextGroupId, validatorEntity.TextId)
                });
            }

            return result.ToArray();
        }
    }
}
