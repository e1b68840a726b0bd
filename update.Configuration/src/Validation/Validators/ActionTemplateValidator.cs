/*
 * Checks every action template found for the current configuration and reports error C0007 for an
 * empty or whitespace target. It reports M0006 for a target containing "mm/" or "framework/" in
 * any letter case.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using update.Configuration.Contracts.Validation;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Lib.Contracts;

namespace update.Configuration.Validation.Validators
{
	[Export(Name = "ConfigurationValidator/ActionTemplates")]
	internal class ActionTemplateValidator : ValidatorBase
	{
		public ActionTemplateValidator(ValidationContext context)
			: base(context)
		{
		}

		public override IEnumerable<ValidationIssue> Validate()
		{
			var dao = Context.CreateDao<ActionTemplateDao>();
			var entities = dao.Find(Context);
			foreach (var entity in entities)
			{
				foreach (var issue in Validate(entity))
				{
					yield return issue;
				}
			}
		}

		private static readonly Regex _legacyUrlRegex = new Regex("(mm/|framework/)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		public static bool IsLegacyTarget(ActionTemplate entity)
		{
			// A null entity or target counts as not legacy; the match can be anywhere, so
			// "/app/Framework/x" qualifies.
			return entity != null && entity.Target != null && _legacyUrlRegex.IsMatch(entity.Target);
		}

		private static IEnumerable<ValidationIssue> Validate(ActionTemplate entity)
		{
			// The checks exclude each other: a blank target is never also reported as legacy.
			if (string.IsNullOrWhiteSpace(entity.Target))
			{
				yield return ValidationIssues.Error("C0007", entity);
			}
			else if (IsLegacyTarget(entity))
			{
				yield return ValidationIssues.Error("M0006", entity);
			}
		}
	}
}
