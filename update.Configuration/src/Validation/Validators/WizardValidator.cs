/*
 * Validates every wizard of the context. It checks that the wizard's start step exists, then walks
 * every step reachable from it through event targets and sub-wizard steps. Steps are loaded once
 * into a name-keyed cache on first lookup. Issues are produced lazily, and each wizard yields
 * exactly one issue: an error for a missing start step, an error when a reachable step fails, or
 * otherwise a warning.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Configuration.Contracts.Validation;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Validation.Validators
{
	[Export(Name = "ConfigurationValidator/Wizard")]
	internal class WizardValidator : ValidatorBase
	{
		/// <summary>
		/// Filled lazily by GetStep on the first lookup, keyed by ordinal step name. If names
		/// repeat, the last loaded step wins.
		/// </summary>
		private IDictionary<string, WizardStep> _wizardSteps;

		public WizardValidator([NotNull] ValidationContext context) : base(context) { }

		public override IEnumerable<ValidationIssue> Validate()
		{
			var entities = Context.CreateDao<WizardDao>().Find(Context);
			foreach (var entity in entities)
			{
				foreach (var issue in ValidateEntity(entity))
				{
					yield return issue;
				}
			}
		}

		private IEnumerable<ValidationIssue> ValidateEntity(Wizard entity)
		{
			// Check wizard step name
			var defaultWizardStep = GetStep(entity.WizardStepName);
			if (defaultWizardStep == null)
			{
				// A missing or blank start step gives this error and ends the checks for that
				// wizard.
				yield return ValidationIssues.Error("C0006", entity);
				yield break;
			}

			var stepValidator = new WizardStepValidator(Context);
			// All stops at the first invalid step. With no steps to check it returns true, so the
			// wizard gets the warning.
			var valid = GetAllSteps(entity).Where(ShouldStepBeValidated).All(stepValidator.IsValid);
			if (!valid)
			{
					yield return ValidationIssues.Error("M0038", entity);
					yield break;
			} 

			yield return ValidationIssues.Warning("M0039", entity);
		}

		private IEnumerable<WizardStep> GetAllSteps(Wizard entity)
		{
			if (entity.WizardStepName == null)
			{
				yield break;
			}

			// Shared across the whole recursive walk, so a cycle between steps does not recurse
			// endlessly and each step is yielded at most once.
			var visitedSteps = new HashSet<string>();
			foreach (var step in GetAllSteps(entity.WizardStepName, visitedSteps))
			{
				yield return step;
			}
		}

		private IEnumerable<WizardStep> GetAllSteps(WizardStep entity, ISet<string> stepsVisited)
		{
			// Event targets are followed before the sub-wizard step, which makes the walk depth
			// first in that order.
			if (entity.Events != null)
			{
				foreach (var step in entity.Events.SelectMany(@event => GetAllSteps(@event.NextWizardStepId, stepsVisited)))
				{
					yield return step;
				}
			}

			foreach (var step in GetAllSteps(entity.SubWizardStepName, stepsVisited))
			{
				yield return step;
			}
		}

		private IEnumerable<WizardStep> GetAllSteps(string wizardStepName, ISet<string> stepsVisited)
		{
			if (String.IsNullOrEmpty(wizardStepName))
			{
				yield break;
			}

			if (stepsVisited.Contains(wizardStepName))
			{
				// Error is handled by another validator
				yield break;
			}

			var step = GetStep(wizardStepName);
			if (step == null)
			{
				// Error is handled by another validator
				yield break;
			}
			// The step is marked visited before its successors are walked, so a step that leads
			// back to itself is skipped.
			stepsVisited.Add(step.Name);
			yield return step;

			foreach (var subStep in GetAllSteps(step, stepsVisited))
			{
				yield return subStep;
			}
		}

		private WizardStep GetStep(string name)
		{
			// Blank names are treated as unknown without loading the cache.
			if (string.IsNullOrWhiteSpace(name))
			{
				return null;
			}

			if (_wizardSteps == null)
			{
				_wizardSteps = new Dictionary<string, WizardStep>(StringComparer.Ordinal);
				var entities = Context.CreateDao<WizardStepDao>().Find(Context);
				foreach (var entity in entities)
				{
					_wizardSteps[entity.Name] = entity;
				}
			}

			WizardStep step;
			if (_wizardSteps.TryGetValue(name, out step))
			{
				return step;
			}

			return null;
		}

		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		private bool ShouldStepBeValidated(WizardStep step)
		{
			// If for whatever reason we are validating a wizard step which was copied from another config
			// (WizardStep.ConfigId != this.ConfigId) it will be an exported row.
		   // Don't validate exported rows
		   return step != null && step.ConfigId == ConfigId; 
		}
	}
}
