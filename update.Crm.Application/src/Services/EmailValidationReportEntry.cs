/*
 * Holds one email validation report entry: a validation reason plus an optional message. Both can
 * be set through the constructors or the properties afterwards.
 */
namespace update.Crm.Services
{
    public class EmailValidationReportEntry
    {
        public EmailValidationReportEntry()
        {
        }

        public EmailValidationReportEntry(EmailMessageValidationReason reason)
        {
            Reason = reason;
        }

        public EmailValidationReportEntry(EmailMessageValidationReason reason, string message)
        {
            Reason = reason;
            Message = message;
        }

        public string Message { get; set; }

        public EmailMessageValidationReason Reason { get; set; }
    }
}
