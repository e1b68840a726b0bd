/*
 * Reports web configuration layouts whose tab fields name parameters that do not exist. The known
 * parameter names are loaded once per validator instance and kept in a set. Each layout's tabs and
 * fields are then walked, and any unknown field names are collected. All missing names for one
 * layout are gathered into a single M0027 error.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts.Validation;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

namespace update.Configuration.Validation.Validators
{
    /// <summary>
    /// Validates the <see cref="WebConfigLayout"/> entity.
    /// </summary>
    [Export(Name = "ConfigurationValidator/WebConfigLayout")]
    internal class WebConfigLayoutValidator : ValidatorBase
    {
        #region Fields

        private HashSet<string> _parameters;
        #endregion

        #region Properties

        /// <summary>
        /// The names are loaded on first access and cached for the life of this validator, so
        /// parameters added later in the same run are not seen. The set uses the default
        /// case-sensitive comparer.
        /// </summary>
        private ISet<string> Parameters
        {
            get
            {
                if (_parameters == null)
                {
                    IEntityCollection<WebConfigParameter> parameters = Context.CreateDao<WebConfigParameterDao>().Find(Context, null);
                    _parameters = new HashSet<string>(parameters.Select(e => e.Name));
                }

                return _parameters;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Erstellt eine neue Instanz der WebConfigLayoutValidator-Klasse.
        /// </summary>
        public WebConfigLayoutValidator([NotNull]ValidationContext context)
            : base(context)
        {
        }
        #endregion

        #region Methods

        public override IEnumerable<ValidationIssue> Validate()
        {
            return Context.CreateDao<WebConfigLayoutDao>().Find(Context).SelectMany(ValidateEntity);
        }

        private IEnumerable<ValidationIssue> ValidateEntity(WebConfigLayout entity)
        {
            // The sequence is materialized so that it is counted and then joined from one pass
            // over the tabs.
            var missingParameters = GetMissingParameters(entity).ToList();

            if (missingParameters.Count > 0)
            {
                var issue = ValidationIssues.Error("M0027", entity);
                // For example, missing "A" and "B" produce the text "'A', 'B'". A name that
                // appears in two fields is listed twice.
                string parameterText = missingParameters.Select(p => "'" + p + "'").Join(", ");
                issue.Text = issue.Text.FormatVar(new Dictionary<string, object>
                                                  {
                                                      { "Parameters" , parameterText}
                                                  });
                yield return issue;
            }
        }

        private IEnumerable<string> GetMissingParameters(WebConfigLayout entity)
        {
            // Null tab or field collections are skipped instead of being treated as errors.
            if (entity.Tabs != null)
            {
                foreach (WebConfigTab tab in entity.Tabs)
                {
                    if (tab.Fields != null)
                    {
                        foreach (WebConfigTabItem tabItem in tab.Fields)
                        {
                            if (!ExistsParameter(tabItem.Name))
                            {
                                yield return tabItem.Name;
                            }
                        }
                    }
                }
            }
        }

        private bool ExistsParameter(string name)
        {
            return Parameters.Contains(name);
        }
        #endregion
    }
}
