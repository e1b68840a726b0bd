/*
 * Warns with M0021 when quick-search rows exist for the current configuration, under vertical 0 or
 * the current vertical, and allows that issue to be deleted. Validate reports only the first
 * returned row and stores its first column as UnitId. Delete passes that UnitId to the
 * quick-search DAO, so one delete targets one row.
 */
using System.Collections.Generic;
using System.Data;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Validation.Validators
{
    [Export(Name = "ConfigurationValidator/QuickSearch")]
    internal class QuickSearchValidator : ValidatorBase
    {
        public QuickSearchValidator([NotNull] ValidationContext context) : base(context)
        {
        }

        public override IEnumerable<Contracts.Validation.ValidationIssue> Validate()
        {
            var connection = Context.GetConnection();
            // The ? placeholders are bound in order to ConfigId and VerticalId.
            var result = connection.ExecuteQuery(
                "SELECT * FROM PORTAL_QUICKSEARCH WHERE configid=? AND (verticalid = 0 or verticalid=?)", Context.ConfigId,
                Context.VerticalId);

            if (result.Rows.Count > 0)
            {
                var row = result.Rows[0];
                yield return
                    ValidationIssues.Warning(
                        "M0021",
                        new Contracts.Validation.ValidationIssue
                        {
                            UnitType = "QuickSearch",
                            Deletable = true,
                            UnitId = row.GetInt32(0)
                        });
            }
        }

        public override void Delete(Contracts.Validation.ValidationIssue issue)
        {
            var issueId = issue.IssueId;
            // Other issue ids fall back to the base handling.
            if (issueId == "M0021")
            {
                Context.CreateDao<QuickSearchDao>().Delete(issue.UnitId);
            }
            else
            {
                base.Delete(issue);
            }
        }
    }
}
