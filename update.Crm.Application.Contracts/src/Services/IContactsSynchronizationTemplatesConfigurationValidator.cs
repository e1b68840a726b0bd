/*
 * Validates an entire TemplatesConfiguration rather than one template, returning a
 * TemplatesConfigurationValidationResult.
 */
using update.Crm.Contracts.ContactsSynchronization.Templates;
using update.Crm.Contracts.ContactsSynchronization.Templates.Validation;

namespace update.Crm.Contracts.Services
{
	public interface IContactsSynchronizationTemplatesConfigurationValidator
		{
		TemplatesConfigurationValidationResult Validate(TemplatesConfiguration templatesConfiguration);
		}
}
