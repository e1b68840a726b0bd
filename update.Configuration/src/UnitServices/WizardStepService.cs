/*
 * Turns WizardStep configuration entities into WizardStep units and reports the units a step
 * depends on. Public lookups convert UnitLookupOptions to entity options, find entities through
 * EntityHierarchy and pass each one to the private builder. That builder copies arguments, events,
 * conditions with their flat node arrays, the sub step and the step's action; it returns null when
 * the step's action resolves to an invalid reference. Dependencies are the step and condition
 * actions, the sub step, the next steps of events and the display and result texts.
 */
namespace update.Configuration.UnitServices
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using update.Configuration.Contracts;
    using update.Configuration.Contracts.Services;
    using update.Configuration.Entities;
    using update.Configuration.Exceptions;
    using update.Configuration.Lib;
    using update.Configuration.Units;
    using update.Lib.Logging;
    using WizardStep = update.Configuration.Contracts.WizardStep;

    /// <summary>
    /// WizardStep IUnitService
    /// </summary>
    [UnitService(typeof(IWizardStepService), typeof(WizardStep), UnitType.WizardStep)]
    internal sealed class WizardStepService : UnitServiceBase<WizardStep>, IWizardStepService
    {
        public WizardStepService()
            : base(UnitType.WizardStep)
        {
        }

        #region IUnitService<WizardStep> Members

        /// <inheritdoc />
        public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions) 
        {
            // Only entity names are read to build the uids; no units are built.
            IEnumerable<Entities.WizardStep> entities = EntityHierarchy.GetEntities<Entities.WizardStep>(Configuration, lookupOptions.ToEntityLookupOptions<Entities.WizardStep>());
            return NamesToUids(entities.Select(e => e.Name));
        }
        
        /// <inheritdoc />
        public override WizardStep GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            return BuildWizardStep(Configuration, unitName.UnitName, scope);
        }

        /// <inheritdoc />
        public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit) 
        {
            WizardStep wizardStep = unit as WizardStep;
            // Units of any other class give null rather than an empty collection.
            if (wizardStep == null) return null;
            IConfiguration config = Configuration;
            UnitNameCollection units = new UnitNameCollection();
            // A null action is skipped inside AddDependentAction, so no check is needed here.
            UnitServiceTools.AddDependentAction(units, wizardStep.Action);
            if (wizardStep.Conditions != null)
            {
                foreach (WizardCondition condition in wizardStep.Conditions)
                {
                    UnitServiceTools.AddDependentAction(units, condition.Action);
                }
            }
            if (wizardStep.SubStepName != null)
            {
                UnitServiceTools.AddDependentUnit(units, UnitType.WizardStep, wizardStep.SubStepName);
            }
            if (wizardStep.DisplayText != null)
            {
                UnitServiceTools.AddDependentText(config, units, wizardStep.DisplayText);
            }
            if (wizardStep.Events != null)
            {
                foreach (WizardEvent wizardEvent in wizardStep.Events)
                {
                    // Events without a next step add no step; each event's result text is added
                    // separately.
                    if (!String.IsNullOrEmpty(wizardEvent.NextStep))
                    {
                        UnitServiceTools.AddDependentUnit(units, UnitType.WizardStep, wizardEvent.NextStep);
                    }
                    if (wizardEvent.ResultText != null)
                    {
                        UnitServiceTools.AddDependentText(config, units, wizardEvent.ResultText);
                    }
                }
            }
            return units;
        }

        #endregion

        public static WizardStep BuildWizardStep(IConfiguration config, string name, UnitLookupOptions options)
        {
            // The cast requires the concrete Configuration class; any other IConfiguration
            // implementation throws InvalidCastException. A name not found gives null.
            Configuration configuration = (Configuration)config;
            EntityLookupOptions<Entities.WizardStep> entityLookupOptions = options.ToEntityLookupOptions<Entities.WizardStep>();
            Entities.WizardStep entity;
            if (!EntityHierarchy.TryGetByName<Entities.WizardStep>(configuration, name, entityLookupOptions, out entity))
            {
                return null;
            }
            return BuildWizardStep(configuration, entity);
        }

        public static IEnumerable<WizardStep> BuildWizardSteps(IConfiguration config, UnitLookupOptions options)
        {
            Configuration configuration = (Configuration)config;
            EntityLookupOptions<Entities.WizardStep> entityLookupOptions = options.ToEntityLookupOptions<Entities.WizardStep>();
            // Deferred: steps are built on enumeration. Steps whose action is an invalid reference
            // appear as null elements.
            return EntityHierarchy.GetEntities<Entities.WizardStep>(configuration, entityLookupOptions).Select(entity => BuildWizardStep(configuration, entity));
        }

        private static WizardStep BuildWizardStep(IConfiguration config, Entities.WizardStep entity)
        {
            // Both argument counts start at -1 and nothing below changes them. Arguments is null
            // when the entity has none.
            WizardStep wizardStep = new WizardStep
            { 
                InputArgumentCount = -1,
                OutputArgumentCount = -1,
                Arguments = BuildArguments(entity.Arguments)
            };
            wizardStep.UnitId = entity.Id;
            wizardStep.Name = entity.Name;
            wizardStep.DisplayText = config.BuildTextEntry(entity.LabelTextGroupId, entity.LabelTextId);
            wizardStep.Description = entity.Description;
            IEntityCollection<WizardStepEvent> events = entity.Events;
            IEntityCollection<WizardStepCondition> conditions = entity.Conditions;
            // Init runs before events, conditions, sub step and action are set, so it sees the
            // unit without them.
            UnitTools.Init(wizardStep, config, UnitType.WizardStep, entity);
            if (events != null && events.Count > 0)
            {
                // Events stay null when the entity has none; otherwise the array matches the
                // entity collection index for index.
                wizardStep.Events = new WizardEvent[events.Count];
                for (int i = 0; i < wizardStep.Events.Length; i++)
                {
                    WizardStepEvent wizardStepEvent = events[i];
                    // NextStep takes the entity's next step id field, and GetDependentUnits treats
                    // it as a WizardStep name.
                    WizardEvent wizardEvent = new WizardEvent
                    {
                        Flag = wizardStepEvent.Flags,
                        NextStep = wizardStepEvent.NextWizardStepId,
                        Nr = wizardStepEvent.WizardStepEventId,
                        ResultText = config.BuildTextEntry(wizardStepEvent.ResultTextGroupId, wizardStepEvent.ResultTextId),
                        ReturnedType = wizardStepEvent.ReturnedType,
                        Parameter = BuildParameters(wizardStepEvent.Arguments)
                    };
                    wizardStep.Events[i] = wizardEvent;
                }
            }
            if (conditions != null && conditions.Count > 0)
            {
                wizardStep.Conditions = new WizardCondition[conditions.Count];
                for (int i = 0; i < wizardStep.Conditions.Length; i++)
                {
                    WizardStepCondition condition = conditions[i];
                    WizardCondition wizardCondition = new WizardCondition();
                    // An action is built only for positive ids; unlike the step's own action, its
                    // state is not checked, so a condition keeps whatever action is returned.
                    if (condition.ActionId > 0)
                    {
                        wizardCondition.Action = ActionTools.BuildActionUnit(config, condition.ActionId, ProcessState.Active, ProcessState.Active);
                    }
                    IEntityCollection<WizardStepConditionNode> conditionNodes = condition.Nodes;
                    if (conditionNodes != null && conditionNodes.Count > 0)
                    {
                        // Nodes are copied into a flat array in collection order; the tree shape
                        // is kept only through the left and right child ids, which refer to other
                        // nodes' NodeId values.
                        wizardCondition.Node = new WizardConditionNode[conditionNodes.Count];
                        for (int j = 0; j < wizardCondition.Node.Length; j++)
                        {
                            WizardStepConditionNode node = conditionNodes[j];
                            WizardConditionNode wizardConditionNode = new WizardConditionNode
                            {
                                NodeId = node.WizardStepConditionNodeId,
                                CompareOperator = node.ComparsionOperator,
                                LeftChildId = node.LeftChildWizardConditionNodeId,
                                RightChildId = node.RightChildWizardConditionNodeId,
                                Value = node.Value,
                                Variable = node.VariableName,
                                Type = node.ConditionType
                            }; 
                            wizardCondition.Node[j] = wizardConditionNode;
                        }
                    }
                    // Conditions always get an empty description rather than null.
                    wizardCondition.Description = String.Empty;
                    wizardCondition.Nr = condition.WizardStepConditionId;
                    wizardStep.Conditions[i] = wizardCondition;
                }
            }
            wizardStep.SubStepName = entity.SubWizardStepName;
            // SubStepArgs is null when the entity has no sub step arguments.
            wizardStep.SubStepArgs = BuildParameters(entity.SubStepArguments);
            if (entity.ActionId > 0)
            {
                update.Configuration.Contracts.Action action = ActionTools.BuildActionUnit(config, entity.ActionId, ProcessState.Active, ProcessState.Active);
                // If the step's action has state InvalidReference, the whole step is dropped and
                // null is returned, so GetUnit and BuildWizardStep by name give null for such a
                // step. A null action is allowed and leaves Action unset.
                if (action != null && action.State == ProcessState.InvalidReference) return null;
                wizardStep.Action = action;
            }
            return wizardStep;
        }

        private static WizardArgument[] BuildArguments(IList<WizardStepArgumentType> argumentEntities)
        {
            // Null and empty lists both give null, never an empty array.
            if (argumentEntities == null || argumentEntities.Count <= 0) return null;
            WizardArgument[] arguments = new WizardArgument[argumentEntities.Count];
            for(int i = 0; i < arguments.Length; i++)
            {
                WizardStepArgumentType argumentEntity = argumentEntities[i];
                // A null element aborts the whole build with ConfigurationException; for example,
                // three entries with the second null throw at index 1 and no partial array is
                // returned.
                if (argumentEntity == null)
                {
                    throw new ConfigurationException("Invalid wizard step argument.");
                }
                WizardArgument wizardArgument = new WizardArgument
                {
                    Nr = argumentEntity.WizardArgumentId,
                    Text = argumentEntity.Text
                };
                arguments[i] = wizardArgument;
            }
            return arguments;
        }

        private static WizardParameter[] BuildParameters(IList<WizardStepArgument> parameterEntities)
        {
            // Null and empty lists both give null, never an empty array.
            if (parameterEntities == null || parameterEntities.Count <= 0) return null;
            WizardParameter[] parameters = new WizardParameter[parameterEntities.Count];
            for (int i = 0; i < parameters.Length; i++)
            {
                WizardStepArgument parameterEntity = parameterEntities[i];
                // A null element aborts the build with ConfigurationException, as for arguments.
                if (parameterEntity == null) throw new ConfigurationException("invalid wizard parameter in parameter collection");
                WizardParameter wizardParameter = new WizardParameter
                {
                    Nr = parameterEntity.WizardStepArgumentId,
                    Parameter = parameterEntity.SourceWizardStepArgumentId,
                    Javascript = parameterEntity.JavaScript,
                    VarText = parameterEntity.Text
                };
                parameters[i] = wizardParameter;
            }
            return parameters;
        }
    }
}
