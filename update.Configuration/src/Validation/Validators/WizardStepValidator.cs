/*
 * Reports wizard steps in the configuration and checks the actions they refer to. Validate first
 * yields one general M0037 warning if any steps exist, then the issues for each step.
 * ValidateEntity checks the step's own action and each condition's action through
 * ValidatorTools.ValidateAction, and all issues are reported against the step. IsValid runs the
 * same per-step checks without the general warning.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Validation;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using Action = update.Configuration.Entities.Action;
using WizardStep = update.Configuration.Entities.WizardStep;

namespace update.Configuration.Validation.Validators
{
    /// <summary>
    /// Validates the <see cref="WizardStep"/> entity.
    /// </summary>
    [Export(Name = "ConfigurationValidator/WizardStep")]
    internal class WizardStepValidator : ValidatorBase
    {
        #region Constructors

        /// <summary>
        /// Erstellt eine neue Instanz der WizardStepValidator-Klasse.
        /// </summary>
        public WizardStepValidator([NotNull]ValidationContext context)
            : base(context)
        {
        }
        #endregion

        #region Methods

        public override IEnumerable<ValidationIssue> Validate()
        {
            var wizardStepDao = Context.CreateDao<WizardStepDao>();
            var wizardSteps = wizardStepDao.Find(Context);
            // The steps are copied into an array so that the emptiness test and the loop below
            // read the DAO result only once.
            var wizardStepsArray = wizardSteps.ToArray();

            if (wizardStepsArray.Length > 0)
            {
                // This warning appears once per run, not once per step, and comes before any
                // step-specific issue.
                yield return ValidationIssues.Warning("M0037", new ValidationIssue{ UnitType = UnitType.WizardStep.ToString() });
            }

            foreach (WizardStep wizardStep in wizardStepsArray)
            {
                foreach (ValidationIssue issue in ValidateEntity(wizardStep))
                {
                    yield return issue;
                }
            }
        }

        /// <summary>
        /// Any() stops at the first issue, so later action reads for the step are skipped. The
        /// general M0037 warning is not part of this check.
        /// </summary>
        public bool IsValid(WizardStep step)
        {
            return !ValidateEntity(step).Any();
        }

        private IEnumerable<ValidationIssue> ValidateEntity(WizardStep entity)
        {
            if (entity.ActionId > 0)
            {
                var actionDao = Context.CreateDao<ActionDao>();
                Action action = actionDao.ReadById(entity.ActionId);

                // A JScript-family action on the step gives only M0036, and ValidateAction is not
                // called for it. If ReadById returns null, the call below yields nothing for that
                // action.
                if (ValidatorTools.IsLegacyJavaScriptAction(action))
                {
                    yield return ValidationIssues.Error("M0036", entity);
                }
                else
                {
                    foreach (ValidationIssue issue in ValidatorTools.ValidateAction(Context, action, entity))
                    {
                        yield return issue;
                    }
                }
            }

            if (entity.Conditions != null)
            {
                var actionDao = Context.CreateDao<ActionDao>();

                foreach (WizardStepCondition step in entity.Conditions)
                {
                    // Conditions with an action id of zero or less have no action and are skipped.
                    if (step.ActionId <= 0)
                    {
                        continue;
                    }

                    Action action = actionDao.ReadById(step.ActionId);
                    // Condition actions skip the M0036 check and go straight to ValidateAction. A
                    // deprecated template such as JScriptCall is therefore reported through its
                    // mapped id, M0001.
                    IEnumerable<ValidationIssue> issues = ValidatorTools.ValidateAction(Context, action, entity);

                    foreach (ValidationIssue issue in issues)
                    {
                        yield return issue;
                    }
                }
            }
        }
        #endregion
    }
}
