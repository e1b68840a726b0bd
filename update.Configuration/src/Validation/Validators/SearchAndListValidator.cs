/*
 * Checks every SearchAndList entity read through its DAO for menu, default action menu, header
 * group and field group names that the validation context does not know. It yields one warning per
 * missing name, in that order. Each warning's unit name is the entity's unit plus "/" and the
 * missing name, and its text gets UnitType "search and list".
 */
namespace update.Configuration.Validation.Validators
{
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using Contracts.Validation;
	using Dao;
	using Entities;
	using update.Lib.Contracts;
	using update.Lib.Extensions;

	[Export("ConfigurationValidator/SearchAndLists")]
	internal class SearchAndListValidator : ValidatorBase
	{
		public SearchAndListValidator(ValidationContext context)
			: base(context)
		{
		}

		public override IEnumerable<ValidationIssue> Validate()
		{
			var dao = Context.CreateDao<SearchAndListDao>();
			IEnumerable<ValidationIssue> allSearchAndLists = ((SimpleDaoBase<SearchAndList>)dao).Find(Context)
				.SelectMany(ValidateEntity);
			return allSearchAndLists;
		}

		IEnumerable<ValidationIssue> ValidateEntity(SearchAndList entity)
		{
			foreach ( ValidationIssue issue in ValidateMenu(entity) )
			{
				yield return issue;
			}
			foreach ( ValidationIssue issue in ValidateHeaderGroup(entity) )
			{
				yield return issue;
			}
			foreach ( ValidationIssue issue in ValidateFieldGroup(entity) )
			{
				yield return issue;
			}
		}

		/// <summary>
		/// The MenuName check does not end the method, so a missing menu (C0009) and a missing
		/// default action menu (C0015) can both be reported for one entity.
		/// </summary>
		private IEnumerable<ValidationIssue> ValidateMenu(SearchAndList entity)
		{
			string name = entity.MenuName;
			if ((!string.IsNullOrWhiteSpace(name)) && (!Context.ExistsMenuItem(name)))
			{
				yield return CreateValidationWarning("C0009", entity, name);
			}
			name = entity.DefaultActionMenuName;
			if (string.IsNullOrWhiteSpace(name) || Context.ExistsMenuItem(name))
			{
				yield break;
			}
			yield return CreateValidationWarning("C0015", entity, name);
		}

		private IEnumerable<ValidationIssue> ValidateHeaderGroup(SearchAndList entity)
		{
			string name = entity.HeaderGroupName;
			// Whitespace-only names count as unset and are ignored, like null.
			if (string.IsNullOrWhiteSpace(name) || Context.ExistsHeaderGroup(name) )
			{
				yield break;
			}

			yield return CreateValidationWarning("C0016", entity, name);
		}

		private IEnumerable<ValidationIssue> ValidateFieldGroup(SearchAndList entity)
		{
			string name = entity.FieldGroupName;
			if (string.IsNullOrWhiteSpace(name) || Context.ExistsFieldGroup(name) )
			{
				yield break;
			}

			yield return CreateValidationWarning("C0017", entity, name);
		}

		private static ValidationIssue CreateValidationWarning(string issueId, IEntity searchAndList, string missingUnitName)
		{
			var retVal = ValidationIssues.Warning(issueId, ToIssue(searchAndList, missingUnitName));
			// Where is always filled with an empty string.
			retVal.Text = retVal.Text.FormatVar(new Dictionary<string, object> { { "UnitType", "search and list" }, { "Where", string.Empty } }); 
			return retVal;
		}

		private static ValidationIssue ToIssue(IEntity searchAndList, string missingUnitName)
		{
			var retVal = ValidationIssues.ToIssue(searchAndList);
			// E.g. unit name "S" and missing header group "G" give "S/G".
			retVal.UnitName += string.Format(CultureInfo.InvariantCulture, "/{0}", missingUnitName);
			return retVal;
		}
	}
}
