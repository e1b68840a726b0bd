/*
 * Sends one email described by EmailSendArguments.
 */
namespace update.Crm.Contracts.Services
{
	public interface IEmailSendProvider
		{
		void Send(EmailSendArguments args);
		}
}
