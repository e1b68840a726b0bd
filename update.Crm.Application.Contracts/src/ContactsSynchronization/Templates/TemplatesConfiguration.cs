/*
 * Top level of the template setup: all templates, the default template's name, and whether
 * template selection is allowed.
 */
namespace update.Crm.Contracts.ContactsSynchronization.Templates
{
    public class TemplatesConfiguration
    {
        #region Properties
        public Template[] Templates { get; set; }
        public string DefaultTemplateName { get; set; }
        public bool AllowTemplateSelection { get; set; }
        #endregion
    }
}
