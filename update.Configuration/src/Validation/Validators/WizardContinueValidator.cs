/*
 * Warns once when the configuration still has wizard-continue rows. It counts rows in
 * PORTAL_WIZCONT for the current configuration, with vertical id 0 or the current vertical. If the
 * count is positive, it yields a single M0023 warning that is not tied to any one entity.
 */
using System.Collections.Generic;
using update.Configuration.Contracts.Validation;
using update.Configuration.Data;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Validation.Validators
{
    /// <summary>
    /// Validates the wizard continue data.
    /// </summary>
    [Export(Name = "ConfigurationValidator/WizardContinue")]
    internal class WizardContinueValidator : ValidatorBase
    {
        #region Constructors

        /// <summary>
        /// Erstellt eine neue Instanz der WizardContinueValidator-Klasse.
        /// </summary>
        public WizardContinueValidator([NotNull]ValidationContext context)
            : base(context)
        {
        }
        #endregion

        #region Methods

        public override IEnumerable<ValidationIssue> Validate()
        {
            IDatabaseConnection connection = Context.GetConnection();
            // Rows with vertical id 0 are counted together with rows for the current vertical. The
            // result keeps a value only if the driver returns a boxed int. Any other type, or
            // null, leaves count empty, and then no warning is raised.
            var count = connection.ExecuteQueryScalar("select count(*) from PORTAL_WIZCONT where configid=? and (verticalid = 0 or verticalid=?)", Context.ConfigId, Context.VerticalId) as int?;

            if (count.HasValue && count.Value > 0)
            {
                // The issue is built from a bare ValidationIssue that carries only the unit type,
                // because the warning is about the whole table and not one record.
                yield return
                    ValidationIssues.Warning("M0023",
                                             new ValidationIssue
                                             {
                                                UnitType = "WizardContinue"
                                             });
            }
        }
        #endregion
    }
}
