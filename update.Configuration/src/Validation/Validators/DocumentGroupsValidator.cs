/*
 * Emits one warning, M0040, with unit type DocumentGroup, when any document group row exists for
 * this configuration with vertical id zero or the current vertical.
 */
using System.Collections.Generic;
using update.Configuration.Contracts.Validation;
using update.Configuration.Data;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Validation.Validators
{
	[Export(Name = "ConfigurationValidator/DocumentGroups")]
	internal class DocumentGroupsValidator : ValidatorBase
	{
		public DocumentGroupsValidator([NotNull] ValidationContext context)
			: base(context)
		{
		}

		public override IEnumerable<ValidationIssue> Validate()
		{
			var count = Context.GetConnection().ExecuteQueryScalar("select count(*) from PORTAL_DOCS_GROUP where configid = ? and (verticalid = 0 or verticalid = ?)",
				Context.ConfigId, Context.VerticalId) as int?;
			// A null or non-int scalar result is treated as no rows.
			if (count != null && count.Value > 0)
			{
				yield return ValidationIssues.Warning("M0040", new ValidationIssue { UnitType = "DocumentGroup" });
			}
		}
	}
}
