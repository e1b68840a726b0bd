/*
 * Reports error M0025 for each legacy form found, so the number of issues equals the number of
 * legacy forms and each issue is built from its own entity.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Validation.Validators
{
    [Export(Name = "ConfigurationValidator/LegacyForms")]
    internal sealed class LegacyFormsValidator : ValidatorBase
    {
        public LegacyFormsValidator([NotNull] ValidationContext context) : base(context)
        {
        }

        public override IEnumerable<Contracts.Validation.ValidationIssue> Validate()
        {
            var dao = Context.CreateDao<LegacyFormDao>();
            return dao.Find(Context).Select(entity => ValidationIssues.Error("M0025", entity));
        }
    }
}
