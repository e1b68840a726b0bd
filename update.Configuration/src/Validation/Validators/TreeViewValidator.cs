/*
 * Checks every tree view node of the current configuration for references to other configuration
 * units that cannot be found, and reports each one as an issue. Validate loads the tree views
 * through a DAO and feeds each one to ValidateEntity. ValidateEntity runs six reference checks on
 * every node in a fixed order. Each check asks the validation context whether a named unit exists
 * and, if not, builds an issue through CreateValidationError or CreateValidationWarning. Those
 * helpers label the issue with the tree view, the node's info area and the missing name, then fill
 * in the text placeholders.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts.Validation;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Lib.Contracts;
using update.Lib.Extensions;

namespace update.Configuration.Validation.Validators
{
    /// <summary>
    /// Validates the <see cref="TreeView"/> entity.
    /// </summary>
    [Export(Name = "ConfigurationValidator/TreeViews")]
    internal class TreeViewValidator : ValidatorBase
    {
        #region Constructors

        /// <summary>
        /// Erstellt eine neue Instanz der TreeViewValidator-Klasse.
        /// </summary>
        public TreeViewValidator(ValidationContext context)
            : base(context)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Prüft die vorhandenen Konfigurationsdaten auf fehlerhafte oder problematische Einstellungen.
        /// </summary>
        /// <returns>
        /// Alle <see cref="ValidationIssue"/>-Objekte der Prüfung an.
        /// </returns>
        public override IEnumerable<ValidationIssue> Validate()
        {
            // SelectMany flattens the per-tree-view issue sequences into one sequence, and all of
            // it is lazy: no node is checked until a caller enumerates the result.
            return Context.CreateDao<TreeViewDao>().Find(Context).SelectMany(ValidateEntity);
        }

        /// <summary>
        /// For each node the issues come out grouped by check, in this order: table caption, menus,
        /// search and list, expand, forms, filters. A tree view with no nodes yields nothing.
        /// </summary>
        private IEnumerable<ValidationIssue> ValidateEntity(TreeView entity)
        {
            foreach (TreeViewNode node in entity.Nodes)
            {
                foreach (ValidationIssue issue in ValidateTableCaption(node, entity))
                {
                    yield return issue;
                }

                foreach (ValidationIssue issue in ValidateContextMenu(node, entity))
                {
                    yield return issue;
                }

                foreach (ValidationIssue issue in ValidateSearchAndList(node, entity))
                {
                    yield return issue;
                }

                foreach (ValidationIssue issue in ValidateExpand(node, entity))
                {
                    yield return issue;
                }

                foreach (ValidationIssue issue in ValidateForm(node, entity))
                {
                    yield return issue;
                }

                foreach (ValidationIssue issue in ValidateFilter(node, entity))
                {
                    yield return issue;
                }
            }
        }

        /// <summary>
        /// A blank or whitespace-only caption name counts as "not configured" and is accepted. Only
        /// a non-blank name that cannot be found gives error C0008.
        /// </summary>
        private IEnumerable<ValidationIssue> ValidateTableCaption(TreeViewNode entity, IEntity treeView)
        {
            string name = entity.TableCaptionName;

            if (string.IsNullOrWhiteSpace(name) || Context.ExistsTableCaption(name))
            {
                yield break;
            }

            yield return CreateValidationError("C0008", entity, treeView, name);
        }

        /// <summary>
        /// Checks two menu references of the node and may yield up to two C0009 warnings. The
        /// context menu is checked first, and whether it is found does not affect the node-menu
        /// check.
        /// </summary>
        private IEnumerable<ValidationIssue> ValidateContextMenu(TreeViewNode entity, IEntity treeView)
        {
            string name = entity.MenuName;

            if (!string.IsNullOrWhiteSpace(name) && !Context.ExistsMenuItem(name))
            {
                yield return CreateValidationWarning("C0009", entity, treeView, name, " in field 'Context Menu'");
            }

            name = entity.RootMenuName;

            // When both the node id and its parent id are zero, the node menu is not checked at
            // all. Any context-menu warning from above has already been yielded by then.
            if (entity.TreeViewNodeId == 0 && entity.TreeViewNodeId == entity.ParentTreeViewNodeId)
            {
                yield break;
            }

            if (string.IsNullOrWhiteSpace(name) || Context.ExistsMenuItem(name))
            {
                yield break;
            }

            yield return CreateValidationWarning("C0009", entity, treeView, name, " in field 'Node Menu'");
        }

        /// <summary>
        /// A missing search-and-list reference is only a warning (C0010), unlike the table caption,
        /// which is an error.
        /// </summary>
        private IEnumerable<ValidationIssue> ValidateSearchAndList(TreeViewNode entity, IEntity treeView)
        {
            string name = entity.SearchAndListName;

            if (string.IsNullOrWhiteSpace(name) || Context.ExistsSearchAndList(name))
            {
                yield break;
            }

            yield return CreateValidationWarning("C0010", entity, treeView, name);
        }

        /// <summary>
        /// A blank expand name is accepted. A named expand that cannot be found gives warning
        /// C0011.
        /// </summary>
        private IEnumerable<ValidationIssue> ValidateExpand(TreeViewNode entity, IEntity treeView)
        {
            string name = entity.ExpandName;

            if (string.IsNullOrWhiteSpace(name) || Context.ExistsExpand(name))
            {
                yield break;
            }

            yield return CreateValidationWarning("C0011", entity, treeView, name);
        }

        /// <summary>
        /// Both form references are errors with the same id, C0012. The section text passed as the
        /// last argument is what tells the info-area form apart from the record form in the
        /// message.
        /// </summary>
        private IEnumerable<ValidationIssue> ValidateForm(TreeViewNode entity, IEntity treeView)
        {
            string name = entity.InfoAreaFormName;

            if (!string.IsNullOrWhiteSpace(name) && !Context.ExistsForm(name))
            {
                yield return CreateValidationError("C0012", entity, treeView, name, " in section 'Info Area Settings'");
            }

            name = entity.RecordFormName;

            if (string.IsNullOrWhiteSpace(name) || Context.ExistsForm(name))
            {
                yield break;
            }

            yield return CreateValidationError("C0012", entity, treeView, name, " in section 'Record Settings'");
        }

        /// <summary>
        /// Mirrors the form check but yields C0013 warnings. The info-area filter is tested first,
        /// then the record filter, and the field name in the message tells them apart.
        /// </summary>
        private IEnumerable<ValidationIssue> ValidateFilter(TreeViewNode entity, IEntity treeView)
        {
            string name = entity.FilterNameInfoArea;

            if (!string.IsNullOrWhiteSpace(name) && !Context.ExistsFilter(name))
            {
                yield return CreateValidationWarning("C0013", entity, treeView, name, " in field 'Info Area Filter'");
            }

            name = entity.FilterName;

            if (string.IsNullOrWhiteSpace(name) || Context.ExistsFilter(name))
            {
                yield break;
            }

            yield return CreateValidationWarning("C0013", entity, treeView, name, " in field 'Record Filter'");
        }

        /// <summary>
        /// Builds the issue target first, then fills in the message placeholders. additionalInfo is
        /// null for checks that have only one field, such as caption, search and list, and expand.
        /// </summary>
        private ValidationIssue CreateValidationError(string issueId, TreeViewNode node, IEntity tree, string missingUnitName, string additionalInfo = null)
        {
            var issue = ValidationIssues.Error(issueId, ToIssue(node, tree, missingUnitName));
            ReplacePlaceholder(issue, additionalInfo);
            return issue;
        }

        private ValidationIssue CreateValidationWarning(string issueId, TreeViewNode node, IEntity tree, string missingUnitName, string additionalInfo = null)
        {
            var issue = ValidationIssues.Warning(issueId, ToIssue(node, tree, missingUnitName));
            ReplacePlaceholder(issue, additionalInfo);
            return issue;
        }

        /// <summary>
        /// Fills the named placeholder UnitType with the fixed text "tree view node" and fills
        /// Where with the field or section suffix, which may be null. The message template
        /// therefore has to use these names.
        /// </summary>
        private static void ReplacePlaceholder(ValidationIssue issue, string additionalInfo)
        {
            issue.Text = issue.Text.FormatVar(new Dictionary<string, object>
                                             {
                                                 { "UnitType", "tree view node" },
                                                 { "Where", additionalInfo }
                                             });
        }

        /// <summary>
        /// Starts from the tree view's own issue data and reads the node's table by id for the
        /// current vertical. This means one table read per reported issue.
        /// </summary>
        private ValidationIssue ToIssue(TreeViewNode node, IEntity tree, string missingUnitName)
        {
            var issue = tree.ToIssue();
            var table = Context.CreateDao<TableDao>().ReadById(node.TableId, Context.VerticalId);

            if (table == null)
            {
                // If the table cannot be read, the unit name is left as the tree view's own, and
                // the missing unit's name does not appear in it.
                return issue;
            }

            // For example, if UnitName is "Tree1", the info area name is "Company", its id is "FI"
            // and the missing name is "MyMenu", the result is "Tree1 (Company (FI))/MyMenu". The
            // invariant culture keeps the id format the same on every machine.
            issue.UnitName += string.Format(CultureInfo.InvariantCulture, " ({0} ({1}))/{2}", table.InfoAreaName, table.InfoAreaId, missingUnitName);
            return issue;
        }
        #endregion
    }
}
