/*
 * Reads all analysis chart types through a DAO from the validation context and yields one M0024
 * error per chart type whose DisplayType is not "FusionChart"; the check runs as the result is
 * enumerated.
 */
namespace update.Configuration.Validation.Validators
{
	using System.Collections.Generic;
	using System;
	using System.Linq;
	using Contracts.Validation;
	using Dao;
	using Entities;
	using update.Lib.Contracts;

	[Export("ConfigurationValidator/ChartTypes")]
	internal sealed class ChartTypesValidator : ValidatorBase
	{
		public ChartTypesValidator(ValidationContext context)
			: base(context)
		{
		}

		public override IEnumerable<ValidationIssue> Validate()
		{
			var chartTypeDao = Context.CreateDao<AnalysisChartTypeDao>();
			var allChartTypes = chartTypeDao.Find(Context);
			return allChartTypes.SelectMany(ValidateEntity);
		}

		static IEnumerable<ValidationIssue> ValidateEntity(AnalysisChartType entity)
		{
			// Ordinal and case-sensitive, so "fusionchart" or a null DisplayType also gets the
			// error.
			if (string.Compare(entity.DisplayType, "FusionChart", StringComparison.Ordinal) != 0)
			{
				yield return ValidationIssues.Error("M0024", entity);
			}
		}
	}
}
