/*
 * Serves the contacts synchronization templates configuration to clients through two channel
 * methods. NewTask reads the configuration from the provider, runs it through the validator and
 * packs both results into a Task. That Task says whether a template can be chosen and which
 * templates are usable. GetTemplate then fetches a single template by name from the same provider.
 */
using update.Crm.Contracts.ContactsSynchronization;
using update.Crm.Contracts.ContactsSynchronization.Templates;
using update.Crm.Contracts.ContactsSynchronization.Templates.Validation;
using update.Crm.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;

namespace update.Web.Channels
{
    /// <summary>
    /// Channel for retrieving contacts synchronization related information.
    /// </summary>
    [Channel]
    public class ContactsSynchronizationChannel : Channel
    {
        /// <summary>
        /// Creates a new contacts synchronization task.
        /// </summary>
        [ChannelMethod]
        public Task NewTask()
        {
            // The configuration is fetched anew on each call and then validated. The validation
            // result supplies the usability flag and the list of valid templates.
            var templatesConfiguration = Services.Get<IContactsSynchronizationTemplatesConfigurationProvider>().Get();
            var validationResult = Services.Get<IContactsSynchronizationTemplatesConfigurationValidator>().Validate(templatesConfiguration);

            // When the client may choose a template, no name is preset and the client must pick
            // one. Otherwise the default template name is fixed as the chosen one.
            string templateName = templatesConfiguration.AllowTemplateSelection ? null : templatesConfiguration.DefaultTemplateName;

            // Templates holds only the templates that validation accepted, while
            // DefaultTemplateName is copied from the configuration, not from the validation
            // result.
            return new Task
            {
                ConfigurationIsValid = validationResult.Usable,
                AllowTemplateSelection = templatesConfiguration.AllowTemplateSelection,
                TemplateName = templateName,
                Templates = validationResult.ValidTemplates,
                DefaultTemplateName = templatesConfiguration.DefaultTemplateName
            };
        }

        /// <summary>
        /// Gets the selected template.
        /// </summary>
        /// <param name="templateName">The template name.</param>
        [ChannelMethod]
        public Template GetTemplate(string templateName)
        {
            // Lookup is delegated to the provider, so the provider's handling of unknown or null
            // names decides the result.
            return Services.Get<IContactsSynchronizationTemplatesConfigurationProvider>().GetTemplate(templateName);
        }
    }
}
