namespace update.Configuration.Validation.Validators
{
	using System.Collections.Generic;
	using Contracts.Validation;
	using Dao;
	using Entities;
	using update.Lib.Contracts;

	[Export("ConfigurationValidator/TextGroup")]
	internal class TextGroupValidator : ValidatorBase
	{
		public TextGroupValidator(ValidationContext context)
			: base(context)
		{
		}

		public override IEnumerable<ValidationIssue> Validate()
		{
			var textGroupDao = Context.CreateDao<TextGroupDao>();
			// Passes -1 to Find; only groups whose ConfigId equals the current config are checked
			// below.
			IEntityCollection<TextGroup> allTextGroups = textGroupDao.Find(Context, -1);
			foreach (TextGroup textGroup in allTextGroups)
			{
				//Es wird verhindert, dass eine Textgruppe in einer Config auch in einer oder mehreren Vertikalkonfigurationen vorkommt.
				//In den Vertikalkonfigurationen wird also lediglich bei Kunden gearbeitet. Eine Textgruppen kann folglich aber auch 
				//nur in einer einzigen Vertikalkonfiguration enthalten sein.
				if (textGroup.ConfigId == Context.ConfigId)
				{
					// A group found in the parent as well is an error, so each text group name
					// lives in only one configuration level.
					if (Context.ExistTextGroupInParent(textGroup.Name))
					{
						yield return ValidationIssues.Error("C0020",
							new ValidationIssue { UnitType = "Textgroup", UnitId = textGroup.Id, UnitName = textGroup.Name });
					}
				}
			}
		}
	}
}
