/*
 * Validates each button of the configuration. A button with a positive ActionId has its action
 * loaded and checked through ValidatorTools, buttons whose names start with known prefixes get an
 * extra rule, and a set QueryStateMenuName must resolve to a menu item. For each button, issues
 * stream out lazily in that order.
 */
using System;
using System.Collections.Generic;
using update.Configuration.Contracts.Validation;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Lib.Contracts;
using update.Lib.Extensions;

namespace update.Configuration.Validation.Validators
{
	[Export(Name = "ConfigurationValidator/Buttons")]
	internal class ButtonsValidator : ValidatorBase
	{
		public ButtonsValidator(ValidationContext context)
			: base(context)
		{
		}

		public override IEnumerable<ValidationIssue> Validate()
		{
			var buttonDao = Context.CreateDao<ButtonDao>();
			var actionDao = Context.CreateDao<ActionDao>();
			var entities = buttonDao.Find(Context);
			foreach (var entity in entities)
			{
				Entities.Action action;
				// Zero or less means no action; action stays null so the custom rules can test for
				// its absence.
				if (entity.ActionId > 0)
				{
					action = actionDao.ReadById(entity.ActionId);
					var issues = ValidatorTools.ValidateAction(Context, action, entity);
					foreach (var issue in issues)
					{
						yield return issue;
					}
				}
				else action = null;

				var customValidator = GetCustomValidator(entity);
				if (customValidator != null)
				{
					foreach (var issue in customValidator(entity, action))
					{
						yield return issue;
					}
				}

				// QueryStateMenuName, if set, should match an existing menu item.
				if (!string.IsNullOrEmpty(entity.QueryStateMenuName))
				{
					foreach (var issue in ValidationQueryStateAction(entity))
					{
						yield return issue;
					}
				}
			}
		}

		private IEnumerable<ValidationIssue> ValidationQueryStateAction(Button entity)
		{
			var menuItemDao = Context.CreateDao<MenuItemDao>();
			var menuItem = menuItemDao.ReadByName(Context, entity.QueryStateMenuName);
			if (menuItem == null)
			{
				var issue = ValidationIssues.Error("C0002", entity);
				// Fills the Name placeholder in the issue text with the menu name that was not
				// found.
				issue.Text = issue.Text.FormatVar(new Dictionary<string, object> { { "Name", entity.QueryStateMenuName } });
				yield return issue;
			}
		}

		private static Func<Button, Entities.Action, IEnumerable<ValidationIssue>> GetCustomValidator(IEntity entity)
		{
			// Prefixes are tested in order using the current culture; a name matching neither gets
			// no extra rule.
			if (entity.Name.StartsWith("Direct Export", StringComparison.CurrentCulture))
			{
				return ValidateDirectExportAll;
			}
			if (entity.Name.StartsWith("Direct XslReport", StringComparison.CurrentCulture))
			{
				return ValidateDirectXslReport;
			}

			return null;
		}

		private static IEnumerable<ValidationIssue> ValidateDirectExportAll(Button entity, Entities.Action actionEntity)
		{
			// Raised when a Direct Export button has no action and the lowest Flags bit is clear;
			// setting that bit suppresses it.
			if (actionEntity == null && (entity.Flags & 1) == 0)
			{
				yield return ValidationIssues.Error("M0044", ValidationIssues.ToIssue(entity));
			}
		}

		private static IEnumerable<ValidationIssue> ValidateDirectXslReport(Button entity, Entities.Action actionEntity)
		{
			// Reported only when the action uses the template named "Custom" and the button's
			// lowest Flags bit is clear.
			if (actionEntity != null && actionEntity.TemplateName == "Custom" && (entity.Flags & 1) == 0)
			{
				yield return ValidationIssues.Error("M0045", ValidationIssues.ToIssue(entity));
			}
		}
	}
}
