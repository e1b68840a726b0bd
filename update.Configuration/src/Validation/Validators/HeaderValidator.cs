/*
 * Validates every Header read through its DAO: its image, each of its buttons, and for each info
 * area the referenced field group, header group, filter, context menu, search-and-list and form.
 * It yields a warning for each name that the context or the button DAO cannot find. A missing form
 * is the only case reported as an error (C0012). Validate stores the button DAO in a field before
 * returning the lazy sequence, and the checks read that field while the sequence is enumerated.
 * Issue texts get UnitType "header", and the ToIssue overloads build unit names from the header
 * plus the missing name.
 */
namespace update.Configuration.Validation.Validators
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using Contracts.Validation;
	using Dao;
	using Entities;
	using update.Lib.Contracts;
	using update.Lib.Extensions;

	[Export("ConfigurationValidator/Headers")]
	internal class HeaderValidator : ValidatorBase
	{
		/// <summary>
		/// Set by Validate and read by ValidateButton; a sequence from an earlier Validate call
		/// uses whichever DAO the latest call stored.
		/// </summary>
		ButtonDao _buttonDao;

		public HeaderValidator(ValidationContext context)
			: base(context)
		{
		}

		public override IEnumerable<ValidationIssue> Validate()
		{
			var headerDao = Context.CreateDao<HeaderDao>();
			_buttonDao = Context.CreateDao<ButtonDao>();
			IEnumerable<ValidationIssue> allHeaders = headerDao.Find(Context)
				.SelectMany(ValidateEntity);
			return allHeaders;
		}

		IEnumerable<ValidationIssue> ValidateEntity(Header entity)
		{
			foreach ( ValidationIssue issue in ValidateImage(entity) )
			{
				yield return issue;
			}
			// Buttons and InfoAreas may be null; a null collection is skipped rather than
			// enumerated.
			if (entity.Buttons != null)
			{
				foreach (HeaderButton button in entity.Buttons)
				{
					foreach ( ValidationIssue issue in ValidateButton(button, entity) )
					{
						yield return issue;
					}
				}
			}
			if (entity.InfoAreas != null)
			{
				foreach (HeaderInfoArea headerInfoArea in entity.InfoAreas)
				{
					foreach ( ValidationIssue issue in ValidateFieldGroup(headerInfoArea, entity) )
					{
						yield return issue;
					}
					foreach ( ValidationIssue issue in ValidateHeaderGroup(headerInfoArea, entity) )
					{
						yield return issue;
					}
					foreach ( ValidationIssue issue in ValidateFilter(headerInfoArea, entity) )
					{
						yield return issue;
					}
					foreach ( ValidationIssue issue in ValidateMenu(headerInfoArea, entity) )
					{
						yield return issue;
					}
					foreach ( ValidationIssue issue in ValidateSearchAndList(headerInfoArea, entity) )
					{
						yield return issue;
					}
					foreach ( ValidationIssue issue in ValidateForm(headerInfoArea, entity) )
					{
						yield return issue;
					}
				}
			}
		}

		private IEnumerable<ValidationIssue> ValidateButton(HeaderButton entity, IEntity header)
		{
			string name = entity.ButtonName;
			if (string.IsNullOrWhiteSpace(name) )
			{
				yield break;
			}

			// A button counts as present when the DAO returns a record for its name; a null result
			// yields C0014.
			if ( _buttonDao.ReadByName(Context, name) != null )
			{
				yield break;
			}

			yield return CreateValidationWarning("C0014", () => ToIssue(entity, header));
		}

		private IEnumerable<ValidationIssue> ValidateFieldGroup(HeaderInfoArea entity, IEntity header)
		{
			string name = entity.FieldGroupName;
			if (string.IsNullOrWhiteSpace(name) || Context.ExistsFieldGroup(name) )
			{
				yield break;
			}

			yield return CreateValidationWarning("C0017", () => ToIssue(entity, header, name));
		}

		private IEnumerable<ValidationIssue> ValidateHeaderGroup(HeaderInfoArea entity, IEntity header)
		{
			string name = entity.HeaderGroupName;
			if (string.IsNullOrWhiteSpace(name) || Context.ExistsHeaderGroup(name) )
			{
				yield break;
			}

			yield return CreateValidationWarning("C0016", () => ToIssue(entity, header, name));
		}

		private IEnumerable<ValidationIssue> ValidateFilter(HeaderInfoArea entity, IEntity header)
		{
			string name = entity.FilterName;
			if (string.IsNullOrWhiteSpace(name) || Context.ExistsFilter(name) )
			{
				yield break;
			}

			yield return CreateValidationWarning("C0013", () => ToIssue(entity, header, name));
		}

		private IEnumerable<ValidationIssue> ValidateMenu(HeaderInfoArea entity, IEntity header)
		{
			string name = entity.ContextMenu;
			if (string.IsNullOrWhiteSpace(name) || Context.ExistsMenuItem(name) )
			{
				yield break;
			}

			yield return CreateValidationWarning("C0009", () => ToIssue(entity, header, name));
		}

		private IEnumerable<ValidationIssue> ValidateSearchAndList(HeaderInfoArea entity, IEntity header)
		{
			string name = entity.SearchAndListName;
			if (string.IsNullOrWhiteSpace(name) || Context.ExistsSearchAndList(name) )
			{
				yield break;
			}

			yield return CreateValidationWarning("C0010", () => ToIssue(entity, header, name));
		}

		private IEnumerable<ValidationIssue> ValidateForm(HeaderInfoArea entity, IEntity header)
		{
			string name = entity.FormName;
			// Names that start with "{" after trimming are not treated as form names and are never
			// reported.
			if (string.IsNullOrWhiteSpace(name) || Context.ExistsForm(name) || name.Trim().StartsWith("{"))
			{
				yield break;
			}

			yield return CreateValidationError("C0012", () => ToIssue(entity, header, name));
		}

		private IEnumerable<ValidationIssue> ValidateImage(Header entity)
		{
			string name = entity.ImageName;
			if (string.IsNullOrWhiteSpace(name) || Context.ExistsImage(name) )
			{
				yield break;
			}

			yield return CreateValidationWarning("C0018", () => ToIssue(entity));
		}

		/// <summary>
		/// toIssue is invoked here, once per created issue, to build the unit details that the
		/// error wraps.
		/// </summary>
		private static ValidationIssue CreateValidationError(string issueId, Func<ValidationIssue> toIssue, string additionalInfo = null)
		{
			var retVal = ValidationIssues.Error(issueId, toIssue());
			ReplacePlaceholder(retVal, additionalInfo);
			return retVal;
		}

		private static ValidationIssue CreateValidationWarning(string issueId, Func<ValidationIssue> toIssue, string additionalInfo = null)
		{
			var retVal = ValidationIssues.Warning(issueId, toIssue());
			ReplacePlaceholder(retVal, additionalInfo);
			return retVal;
		}

		private static void ReplacePlaceholder(ValidationIssue issue, string additionalInfo)
		{
			// No caller in this class passes additionalInfo, so Where is given null here.
			issue.Text = issue.Text.FormatVar(new Dictionary<string, object> { { "UnitType", "header" }, { "Where", additionalInfo } }); 
		}

		private static ValidationIssue ToIssue(Header header)
		{
			var retVal = ValidationIssues.ToIssue(header);
			// E.g. header unit name "H" and image "I" give "H/I".
			retVal.UnitName += string.Format(CultureInfo.InvariantCulture, "/{0}", header.ImageName);
			return retVal;
		}

		private static ValidationIssue ToIssue(HeaderButton button, IEntity header)
		{
			// Button issues carry the header's identity, with "/" and the button name appended.
			var retVal = ValidationIssues.ToIssue(header);
			retVal.UnitName += string.Format(CultureInfo.InvariantCulture, "/{0}", button.ButtonName);
			return retVal;
		}

		private ValidationIssue ToIssue(HeaderInfoArea headerInfoArea, IEntity header, string missingUnitName)
		{
			var retVal = ValidationIssues.ToIssue(header);
			// The info area's table is looked up by its TableId within the context's vertical; if
			// none is found, the issue names only the header and leaves out the missing name.
			var table = Context.CreateDao<TableDao>().ReadById(headerInfoArea.TableId, Context.VerticalId);
			if (table == null) return retVal;
			// E.g. unit name "H", info area name "A", id 7 and missing name "X" give "H (A
			// (7))/X".
			retVal.UnitName += string.Format(CultureInfo.InvariantCulture, " ({0} ({1}))/{2}", table.InfoAreaName, table.InfoAreaId, missingUnitName);
			return retVal;
		}
	}
}
