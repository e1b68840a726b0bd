/*
 * Emits a single error M0026 with unit type FormControl when any legacy form control exists,
 * however many there are; the issue carries no unit id or name.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Validation.Validators
{
    [Export(Name = "ConfigurationValidator/LegacyFormControls")]
    internal class LegacyFormControlsValidator : ValidatorBase
    {
        public LegacyFormControlsValidator([NotNull] ValidationContext context) : base(context)
        {
        }

        public override IEnumerable<Contracts.Validation.ValidationIssue> Validate()
        {
            var dao = Context.CreateDao<LegacyFormControlDao>();
            // Runs only when the result is enumerated, because Validate is an iterator.
            if (dao.Find(Context).Any())
            {
                yield return ValidationIssues.Error(
                    "M0026",
                    new Contracts.Validation.ValidationIssue
                    {
                        UnitType = "FormControl",
                    });
                    
            }
        }
    }
}
