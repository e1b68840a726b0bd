/*
 * Validation outcome for a whole configuration: whether it is usable, and the templates that
 * passed validation.
 */
namespace update.Crm.Contracts.ContactsSynchronization.Templates.Validation
{
    public class TemplatesConfigurationValidationResult
    {
        #region Properties
        public bool Usable { get; set; }
        public Template[] ValidTemplates { get; set; }
        #endregion
    }
}
