/*
 * Checks stored web configuration parameter values, using a table of per-name checks. Validate
 * loads all values and passes each one to ValidateEntity. ValidateEntity looks up the value's name
 * in the table and runs the check it finds. At present both entries point to ValidateJson, which
 * warns when a non-empty value is not valid JSON.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts.Validation;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Lib.Web.Json;

namespace update.Configuration.Validation.Validators
{
    /// <summary>
    /// Validates the <see cref="WebConfigParameterValue"/> entity.
    /// </summary>
    [Export(Name = "ConfigurationValidator/WebConfigParameterValue")]
    internal class WebConfigParameterValueValidator : ValidatorBase
    {
        #region Types

        private delegate IEnumerable<ValidationIssue> ValidateFunc(WebConfigParameterValue entity);
        #endregion

        #region Fields

        /// <summary>
        /// Maps exact, case-sensitive parameter names to their checks. Values whose names are not
        /// listed here are never checked.
        /// </summary>
        private readonly Dictionary<string, ValidateFunc> _issues = new Dictionary<string, ValidateFunc>
        {
            { "QuickSearch.Definition", ValidateJson },
            { "BuyingCenter.MissingRoles.Y1.Definition", ValidateJson }
        };
        #endregion

        #region Constructors

        /// <summary>
        /// Erstellt eine neue Instanz der WebConfigParameterValueValidator-Klasse.
        /// </summary>
        public WebConfigParameterValueValidator([NotNull]ValidationContext context)
            : base(context)
        {
        }
        #endregion

        #region Methods

        public override IEnumerable<ValidationIssue> Validate()
        {
            return Context.CreateDao<WebConfigParameterValueDao>().Find(Context).SelectMany(ValidateEntity);
        }

        private IEnumerable<ValidationIssue> ValidateEntity(WebConfigParameterValue entity)
        {
            ValidateFunc func;
            
            // A name missing from the table gives no issues rather than an error.
            if (_issues.TryGetValue(entity.Name, out func))
            {
                foreach (ValidationIssue issue in func(entity))
                {
                    yield return issue;
                }
            }
        }

        private static IEnumerable<ValidationIssue> ValidateJson(WebConfigParameterValue entity)
        {
            // A null or empty value counts as "not set" and is accepted. Any other text must pass
            // JsonConvert.IsJson. For example, "{}" passes and "{a" gives warning C0021.
            if (string.IsNullOrEmpty(entity.Value) || JsonConvert.IsJson(entity.Value))
            {
                yield break;
            }

            var issue = ValidationIssues.Warning("C0021", entity);
            issue.Text = issue.Text.FormatVar(new Dictionary<string, object>
                                              {
                                                  { "Name", entity.Name }
                                              });
            yield return issue;
        }
        #endregion
    }
}
