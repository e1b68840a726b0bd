/*
 * Checks every Expand entity read through its DAO for field group, header group, table caption and
 * menu names that the validation context cannot find, and yields one warning per missing name.
 * ValidateEntity chains the four checks lazily in that order, so all issues for one entity appear
 * together. Each warning's unit name is the entity's unit name plus "/" and the missing name. Its
 * text gets UnitType "expand" and a Where hint that tells the two C0009 menu slots apart.
 */
namespace update.Configuration.Validation.Validators
{
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using update.Lib.Extensions;
	using Contracts.Validation;
	using Dao;
	using Entities;
	using update.Lib.Contracts;

	[Export("ConfigurationValidator/Expands")]
	internal class ExpandValidator : ValidatorBase
	{
		public ExpandValidator(ValidationContext context)
			: base(context)
		{
		}

		public override IEnumerable<ValidationIssue> Validate()
		{
			var dao = Context.CreateDao<ExpandDao>();
			IEnumerable<ValidationIssue> allExpands = ((SimpleDaoBase<Expand>)dao).Find(Context)
				.SelectMany(ValidateEntity);
			return allExpands;
		}

		IEnumerable<ValidationIssue> ValidateEntity(Expand entity)
		{
			foreach ( ValidationIssue issue in ValidateFieldGroup(entity) )
			{
				yield return issue;
			}
			foreach ( ValidationIssue issue in ValidateHeaderGroup(entity) )
			{
				yield return issue;
			}
			foreach ( ValidationIssue issue in ValidateTableCaption(entity) )
			{
				yield return issue;
			}
			foreach ( ValidationIssue issue in ValidateMenu(entity) )
			{
				yield return issue;
			}
		}

		private IEnumerable<ValidationIssue> ValidateFieldGroup(Expand entity)
		{
			string name = entity.FieldGroupName;
			// Blank or whitespace-only names count as unset and are skipped; only a non-blank name
			// unknown to the context gives C0017.
			if (string.IsNullOrWhiteSpace(name) || Context.ExistsFieldGroup(name) )
			{
				yield break;
			}

			yield return CreateValidationWarning("C0017", entity, name);
		}

		private IEnumerable<ValidationIssue> ValidateHeaderGroup(Expand entity)
		{
			string name = entity.HeaderGroupName;
			if (string.IsNullOrWhiteSpace(name) || Context.ExistsHeaderGroup(name) )
			{
				yield break;
			}

			yield return CreateValidationWarning("C0016", entity, name);
		}

		private IEnumerable<ValidationIssue> ValidateTableCaption(Expand entity)
		{
			string name = entity.TableCaptionName;
			if (string.IsNullOrWhiteSpace(name) || Context.ExistsTableCaption(name))
			{
				yield break;
			}

			yield return CreateValidationWarning("C0008", entity, name);
		}

		private IEnumerable<ValidationIssue> ValidateMenu(Expand entity)
		{
			var name = entity.DefaultMenuName;
			// The three menu checks do not stop each other, so one entity can yield up to three
			// warnings; Menu and Info Area Default Menu share C0009 and differ only in the Where
			// text.
			if ((!string.IsNullOrWhiteSpace(name)) && (!Context.ExistsMenuItem(name)))
			{
				yield return CreateValidationWarning("C0009", entity, name, " ('Menu')");
			}
			name = entity.DefaultActionMenuName;
			if ((!string.IsNullOrWhiteSpace(name)) && (!Context.ExistsMenuItem(name)))
			{
				yield return CreateValidationWarning("C0015", entity, name);
			}

			name = entity.InfoAreaDefaultMenuName;
			if (!string.IsNullOrWhiteSpace(name) && !Context.ExistsMenuItem(name))
			{
				yield return CreateValidationWarning("C0009", entity, name, " ('Info Area Default Menu')");
			}
		}

		private static ValidationIssue CreateValidationWarning(string issueId, IEntity expand, string missingUnitName, string additionalInfo = null)
		{
			var retVal = ValidationIssues.Warning(issueId, ToIssue(expand, missingUnitName));
			// A null additionalInfo becomes an empty string, so the Where placeholder is still
			// filled.
			retVal.Text = retVal.Text.FormatVar(new Dictionary<string, object> { { "UnitType", "expand" }, { "Where", additionalInfo ?? string.Empty } }); 
			return retVal;
		}

		private static ValidationIssue ToIssue(IEntity entity, string missingUnitName)
		{
			var retVal = ValidationIssues.ToIssue(entity);
			// E.g. an entity with unit name "E1" and missing name "M" gives "E1/M".
			retVal.UnitName += string.Format(CultureInfo.InvariantCulture, "/{0}", missingUnitName);
			return retVal;
		}
	}
}
