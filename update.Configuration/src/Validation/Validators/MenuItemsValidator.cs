/*
 * Validates menu items in two parts: the action an item points to and the names of its entries.
 * Items with a positive ActionId have their action read and checked by
 * ValidatorTools.ValidateAction, and each entry naming a menu item the context does not know
 * yields warning C0019. Issues are streamed lazily, with action issues before entry issues for
 * each item.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts.Validation;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

namespace update.Configuration.Validation.Validators
{
    [Export(Name = "ConfigurationValidator/MenuItems")]
    internal sealed class MenuItemsValidator : ValidatorBase
    {
        public MenuItemsValidator([NotNull] ValidationContext context)
            : base(context)
        {
        }

        public override IEnumerable<Contracts.Validation.ValidationIssue> Validate()
        {
            return Context.CreateDao<MenuItemDao>().Find(Context).SelectMany(ValidateEntity);
        }

        private IEnumerable<Contracts.Validation.ValidationIssue> ValidateEntity(MenuItem entity)
        {
            // An ActionId of zero or below means no action, so no lookup is made.
            if (entity.ActionId > 0)
            {
                var action = Context.CreateDao<ActionDao>().ReadById(entity.ActionId);
                var issues = ValidatorTools.ValidateAction(Context, action, entity);
                foreach (var issue in issues)
                {
                    yield return issue;
                }
            }

            if (entity.Entries != null)
            {
                foreach (var one in entity.Entries)
                {
                    foreach (var issue in ValidateMenuEntries(one, entity))
                    {
                        yield return issue;
                    }
                }
            }
        }

        private IEnumerable<Contracts.Validation.ValidationIssue> ValidateMenuEntries(MenuEntry entity, IEntity menuItem)
        {
            var name = entity.MenuItemName;
            // Blank names and names that Context.ExistsMenuItem knows give nothing.
            if (string.IsNullOrWhiteSpace(name) || Context.ExistsMenuItem(name))
            {
                yield break;
            }
            yield return CreateValidationWarning("C0019", menuItem, name);
        }

        /// <summary>
        /// Sets the UnitType variable in the warning text to menu through FormatVar.
        /// </summary>
        private static Contracts.Validation.ValidationIssue CreateValidationWarning(string issueId, IEntity menuItem,
                                                                     string missingUnitName)
        {
            var issue = ValidationIssues.Warning(issueId, ToIssue(menuItem, missingUnitName));
            issue.Text = issue.Text.FormatVar(new Dictionary<string, object>
                {
                    {"UnitType", "menu"}
                });
            return issue;
        }

        /// <summary>
        /// Appends the missing name to the menu item's unit name, e.g. Main and Settings give
        /// Main/Settings; the invariant culture keeps the format independent of locale.
        /// </summary>
        private static Contracts.Validation.ValidationIssue ToIssue(IEntity menuItem, string missingUnitName)
        {
            var issue = ValidationIssues.ToIssue(menuItem);
            issue.UnitName += string.Format(CultureInfo.InvariantCulture, "/{0}", missingUnitName);
            return issue;
        }
    }
}
