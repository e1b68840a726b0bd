/*
 * State of a contact synchronization task: the available templates, whether template selection is
 * allowed, the chosen and default template names, and whether the configuration is valid.
 */
using update.Crm.Contracts.ContactsSynchronization.Templates;

namespace update.Crm.Contracts.ContactsSynchronization
{
    public class Task
    {
        #region Properties
        public bool AllowTemplateSelection { get; set; }
        public Template[] Templates { get; set; }
        public string TemplateName { get; set; }
        public string DefaultTemplateName { get; set; }
        public bool ConfigurationIsValid { get; set; }
        #endregion
    }
}
