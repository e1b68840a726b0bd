/*
 * Supplies the whole templates configuration, or a single template looked up by its name.
 */
using update.Crm.Contracts.ContactsSynchronization.Templates;

namespace update.Crm.Contracts.Services
{
	public interface IContactsSynchronizationTemplatesConfigurationProvider
		{
		TemplatesConfiguration Get();
		Template GetTemplate(string templateName);
		}
}
