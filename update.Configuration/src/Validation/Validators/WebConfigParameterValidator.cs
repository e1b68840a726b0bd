/*
 * Checks only the web configuration parameter named "Style". If a stored value exists for it and
 * is not exactly "update", an M0028 error is raised. Every other parameter passes without any
 * lookup.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts.Validation;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Validation.Validators
{
    /// <summary>
    /// Validates the <see cref="WebConfigParameter"/> entity.
    /// </summary>
    [Export(Name = "ConfigurationValidator/WebConfigParameter")]
    internal class WebConfigParameterValidator : ValidatorBase
    {
        #region Constructors

        /// <summary>
        /// Erstellt eine neue Instanz der WebConfigParameterValidator-Klasse.
        /// </summary>
        public WebConfigParameterValidator([NotNull]ValidationContext context)
            : base(context)
        {
        }
        #endregion

        #region Methods

        public override IEnumerable<ValidationIssue> Validate()
        {
            return Context.CreateDao<WebConfigParameterDao>().Find(Context).SelectMany(ValidateEntity);
        }

        private IEnumerable<ValidationIssue> ValidateEntity(WebConfigParameter entity)
        {
            // The name is compared exactly, so a parameter called "style" is not checked.
            if (entity.Name == "Style")
            {
                var parameterValueDao = Context.CreateDao<WebConfigParameterValueDao>();
                var parameterValue = parameterValueDao.ReadByName(Context, entity.Name);

                // If no value is stored, nothing is reported. The value comparison is exact and
                // case-sensitive, so "Update" is reported.
                if (parameterValue != null && parameterValue.Value != "update")
                {
                    yield return ValidationIssues.Error("M0028", entity);
                }
            }
        }
        #endregion
    }
}
