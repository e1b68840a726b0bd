/*
 * Checks one contacts synchronization template and returns its outcome as a
 * TemplateValidationResult.
 */
using update.Crm.Contracts.ContactsSynchronization.Templates;
using update.Crm.Contracts.ContactsSynchronization.Templates.Validation;

namespace update.Crm.Contracts.Services
{
	public interface IContactsSynchronizationTemplateValidator
		{
		TemplateValidationResult Validate(Template template);
		}
}
