/*
 * Reads contacts synchronization template settings: the templates, whether selection is allowed,
 * and the default template's name.
 */
using update.Crm.Contracts.ContactsSynchronization.Templates;

namespace update.Crm.Contracts.Services
{
	public interface IContactsSynchronizationTemplateSettingsReader
		{
		Template[] GetTemplates();
		bool AllowTemplateSelection();
		string GetDefaultTemplateName();
		}
}
