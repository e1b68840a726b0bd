/*
 * Reports each legacy text found through the text group DAO as a warning. The method is an
 * iterator, so neither the DAO nor the query runs until the caller enumerates the result.
 */
namespace update.Configuration.Validation.Validators
{
	using System.Collections.Generic;
	using Contracts.Validation;
	using Dao;
	using Entities;
	using update.Lib.Contracts;

	[Export("ConfigurationValidator/Texts")]
	internal class TextsValidator : ValidatorBase
	{
		public TextsValidator(ValidationContext context)
			: base(context)
		{
		}

		public override IEnumerable<ValidationIssue> Validate()
		{
			var textDao = Context.CreateDao<TextGroupDao>();
			// Every legacy text is reported as a warning, named by its default text.
			var allTextGroupTexts = textDao.FindLegacyTexts(Context);
			foreach (var text in allTextGroupTexts)
			{
				// Texts that share a default text get the same UnitName and differ only by UnitId.
				yield return ValidationIssues.Warning("M0010",
					new ValidationIssue { UnitType = "Text", UnitId = text.Id, UnitName = text.DefaultText });
			}
		}
	}
}
