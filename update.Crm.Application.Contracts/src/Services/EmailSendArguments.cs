/*
 * Wraps a mail message given at construction; it cannot be replaced afterward.
 */
namespace update.Crm.Contracts.Services
{
    using System.Net.Mail;

    public class EmailSendArguments
    {
        public EmailSendArguments(MailMessage message)
        {
            this.Message = message;
        }

        public MailMessage Message { get; private set; }
    }
}
