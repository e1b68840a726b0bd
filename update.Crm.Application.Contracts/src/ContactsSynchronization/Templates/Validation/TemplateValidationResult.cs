/*
 * Validation outcome for one template: a Valid flag and its error messages.
 */
namespace update.Crm.Contracts.ContactsSynchronization.Templates.Validation
{
    public class TemplateValidationResult
    {
        #region Properties
        public bool Valid { get; set; }
        public string[] ErrorMessages { get; set; }
        #endregion
    }
}
