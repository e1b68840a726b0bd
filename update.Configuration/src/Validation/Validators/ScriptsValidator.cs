/*
 * Warns once with M0022, unit type Script, when any controller scripts exist for the configuration
 * under vertical 0 or the current vertical; the query only counts rows, so the issue names no
 * unit.
 */
using System.Collections.Generic;
using update.Configuration.Data;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Validation.Validators
{
    [Export(Name = "ConfigurationValidator/Scripts")]
    internal class ScriptsValidator : ValidatorBase
    {
        public ScriptsValidator([NotNull] ValidationContext context)
            : base(context)
        {
        }

        public override IEnumerable<Contracts.Validation.ValidationIssue> Validate()
        {
            var connection = Context.GetConnection();
            var result = connection.ExecuteQueryScalar(
                "select count(*) from PORTAL_CONTROLLERSCRIPTS where configid=? and (verticalid = 0 or verticalid=?)",
                Context.ConfigId, Context.VerticalId) as int?;

            // The scalar is cast with as int?, so only a boxed int above zero produces the
            // warning; null or any other type yields none.
            if (result.HasValue && result.Value > 0)
            {
                yield return
                    ValidationIssues.Warning(
                        "M0022",
                        new Contracts.Validation.ValidationIssue
                        {
                            UnitType = "Script",
                        });
            }
        }
    }
}
