/*
 * Validates an outgoing email and rewrites it so that only usable parts remain, collecting what
 * was rejected into an EmailMessageValidationReport. Validate(EmailMessage) first sets and checks
 * the sender, then filters recipients and attachments through the participant and attachment
 * overloads, which return null when the item passes. Each rejected item becomes a report entry
 * whose text comes from ValidationMessages through FormatValidationEntry. The message passed in is
 * changed in place: From may be filled or cleared, and Recipients and Attachments are replaced
 * with filtered arrays. Policy must be set before any message that has attachments is validated.
 */
using System;
using System.Collections.Generic;

using System.Globalization;
using System.IO;
using update.Crm.Contracts;
using update.Crm.Lib;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Configuration;

namespace update.Crm.Services
{
    [Export(typeof(IEmailMessageValidator), Scope = "$transient")]
    internal class EmailMessageValidator : IEmailMessageValidator
    {
        /// <summary>
        /// Used to read the current session user, build the rep participant, and let participants
        /// and attachments Read their missing details.
        /// </summary>
        private readonly IServiceLocator _services;

        public EmailMessageValidator(IServiceLocator services)
        {
            _services = services;
            AddCurrentUserAsSender = true;
            // Texts.Current is dynamic, so each template name is resolved only at run time.
            // AttachmentTooLarge and AttachmentExtensionRestricted get no entry here, so their
            // report entries carry no Message unless ValidationMessages is replaced.
            dynamic msg = Texts.Current;
            var validationMessages = new Dictionary<EmailMessageValidationReason, string>();
            validationMessages.Add(EmailMessageValidationReason.MissingSender, msg.TXT_email_text_13);
            validationMessages.Add(EmailMessageValidationReason.SenderMissingEmailAddress, msg.TXT_email_text_14);

            validationMessages.Add(EmailMessageValidationReason.MissingRecipients, msg.TXT_email_text_15);
            validationMessages.Add(EmailMessageValidationReason.ParticipantMissingEmailAddress, msg.TXT_email_text_32);
            validationMessages.Add(EmailMessageValidationReason.ParticipantMissingEmailAddressFallbackExists, msg.TXT_email_text_16);

            validationMessages.Add(EmailMessageValidationReason.MissingMessageText, msg.TXT_email_text_17);
            validationMessages.Add(EmailMessageValidationReason.MessageTooLong, msg.TXT_email_text_18);
            validationMessages.Add(EmailMessageValidationReason.MissingMessageSubject, msg.TXT_email_text_19);

            validationMessages.Add(EmailMessageValidationReason.TooManyAttachments, msg.TXT_email_text_39);

            ValidationMessages = validationMessages;
        }

        public bool AddCurrentUserAsSender { get; set; }

        /// <summary>
        /// Read without a null check in the attachment paths, so it must be assigned before
        /// attachments are validated.
        /// </summary>
        public EmailPolicy Policy { get; set; }

        public IDictionary<EmailMessageValidationReason, string> ValidationMessages { get; set; }

        public EmailMessageValidationReport Validate(EmailMessage message)
        {
            if (message == null)
                throw new ArgumentNullException("message");

            // Per-message reasons go into messageReasons. Per-item reports go into
            // InvalidRecipients or InvalidAttachments.
            var messageReport = new EmailMessageValidationReport();
            var messageReasons = new List<EmailValidationReportEntry>();
            // The current session user's rep is used as the sender only when none is given and
            // AddCurrentUserAsSender is on, which the constructor turns on by default.
            if (message.From == null && AddCurrentUserAsSender)
            {
                var user = _services.Get<ICrmBaseSession>().User;
                message.From = EmailTools.CreateRepParticipant(_services, user.RepId);
            }

            if (message.From != null)
            {
                // Missing details are loaded before validation so that an address stored elsewhere
                // can still pass.
                if (string.IsNullOrEmpty(message.From.EmailAddress))
                {
                    message.From.Read(_services);
                }
                // An invalid sender is reported among InvalidRecipients and then cleared.
                // MissingSender is added only in the else branch, so a sender removed here yields
                // no MissingSender reason.
                EmailParticipantValidationReport r = Validate(message.From, true);
                if (r != null)
                {
                    messageReport.InvalidRecipients.Add(r);
                    message.From = null;
                }
            }
            else
            {
                messageReasons.Add(FormatValidationEntry(EmailMessageValidationReason.MissingSender));
            }

            if (message.Recipients != null)
            {
                var recipientList = new List<EmailParticipantBase>();
                // Recipients are rebuilt from the ones that pass. A participant flagged for a
                // fallback address gets a report and is also left out of the new array.
                foreach (var d in message.Recipients)
                {
                    if (string.IsNullOrEmpty(d.EmailAddress))
                    {
                        d.Read(_services);
                    }
                    EmailParticipantValidationReport r = Validate(d);

                    if (r != null)
                    {
                        messageReport.InvalidRecipients.Add(r);
                    }
                    else
                    {
                        recipientList.Add(d);
                    }
                    
                }
                message.Recipients = recipientList.ToArray();
            }

            if (message.Attachments != null)
            {
                var attachmentsList = new List<EmailMessageAttachment>();
                // An attachment with no name is Read first, so the size and extension checks see
                // the loaded values.
                foreach (EmailMessageAttachment attachment in message.Attachments)
                {
                    if (string.IsNullOrEmpty(attachment.Name))
                    {
                        attachment.Read(_services);
                    }
                    EmailAttachmentValidationReport r = Validate(attachment);
                    if (r != null)
                    {
                        messageReport.InvalidAttachments.Add(r);
                    }
                    else
                    {
                        attachmentsList.Add(attachment);
                    }
                }
                message.Attachments = attachmentsList.ToArray();
                // After invalid attachments are dropped, any excess is cut off. For example, with
                // 5 valid attachments and MaxAttachments 3, the first 3 are kept and the other 2
                // are dropped with only this one message-level reason.
                if (message.Attachments.Length > Policy.MaxAttachments)
                {
                    var resizedAttachments = message.Attachments;
                    Array.Resize<EmailMessageAttachment>(ref resizedAttachments, Policy.MaxAttachments);
                    message.Attachments = resizedAttachments;
                    messageReasons.Add(FormatValidationEntry(EmailMessageValidationReason.TooManyAttachments, message.Attachments.Length, Policy.MaxAttachments));
                }
            }

            messageReport.Reasons = messageReasons.ToArray();

            return messageReport;
        }

        /// <summary>
        /// Validates a recipient, never a sender.
        /// </summary>
        public EmailParticipantValidationReport Validate(EmailParticipantBase participant)
        {
            return Validate(participant, false);
        }

        /// <summary>
        /// Returns null for an inactive participant, and for an active one with an address that
        /// isn't a recipient fallback. It returns a report when the address is empty (a sender and
        /// a recipient get different reasons), or when a recipient's address is a fallback. A
        /// sender with a fallback address passes.
        /// </summary>
        public EmailParticipantValidationReport Validate(EmailParticipantBase participant, bool isSender)
        {
            if (participant == null)
                throw new ArgumentNullException("participant");

            EmailParticipantValidationReport report = null;
            if (participant.IsActive)
            {
                if (string.IsNullOrEmpty(participant.EmailAddress))
                {
                    report = new EmailParticipantValidationReport(participant);
                    if (isSender)
                    {
                        report.Reasons = new[] { FormatValidationEntry(EmailMessageValidationReason.SenderMissingEmailAddress, participant.Name, participant.ParticipationType.ToString()) };
                    }
                    else
                    {
                        report.Reasons = new EmailValidationReportEntry[] { FormatValidationEntry(EmailMessageValidationReason.ParticipantMissingEmailAddress, participant.Name, participant.ParticipationType.ToString()) };
                    }
                } else if (!isSender && participant.IsFallbackAddress)
                {
                    var reportAlt = new EmailParticipantValidationReport(participant);
                    reportAlt.Reasons = new EmailValidationReportEntry[] { FormatValidationEntry(EmailMessageValidationReason.ParticipantMissingEmailAddressFallbackExists, participant.Name, participant.EmailAddress) };
                    report = reportAlt;
                }
            }

            return report;
        }

        public EmailAttachmentValidationReport Validate(EmailMessageAttachment attachment)
        {
            if (attachment == null)
                throw new ArgumentNullException("attachment");

            EmailAttachmentValidationReport report = new EmailAttachmentValidationReport(attachment);
            var reasons = new List<EmailValidationReportEntry>();
            // A non-positive size skips the check. With a limit of 10 KB, 11264 bytes gives 11,
            // which is greater than 10, so it is flagged.
            if (attachment.SizeInBytes > 0 && (attachment.SizeInBytes / 1024) > Policy.MaximumAttachmentSizeInKB)
            {
                reasons.Add(FormatValidationEntry(EmailMessageValidationReason.AttachmentTooLarge, attachment.Name, attachment.SizeInBytes / 1024, Policy.MaximumAttachmentSizeInKB));
            }

            if (!string.IsNullOrEmpty(attachment.Name))
            {
                // Path.GetExtension keeps the leading dot, such as ".pdf", so list entries must
                // include the dot to match. The case of the letters is ignored.
                string ex = Path.GetExtension(attachment.Name);
                // An allow-list: when present, an extension not in it is restricted.
                if (Policy.IncludeFileExtensions != null)
                {
                    bool found = false;
                    foreach (string include in Policy.IncludeFileExtensions)
                    {
                        if (string.Compare(include, ex, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        reasons.Add(FormatValidationEntry(EmailMessageValidationReason.AttachmentExtensionRestricted, attachment.Name, ex));
                    }
                }
                // A deny-list checked against the same extension. If both lists reject a name, the
                // same reason is added twice.
                if (Policy.ExcludeFileDocumentClasses != null)
                {
                    bool found = false;
                    foreach (string exclude in Policy.ExcludeFileDocumentClasses)
                    {
                        if (string.Compare(exclude, ex, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        reasons.Add(FormatValidationEntry(EmailMessageValidationReason.AttachmentExtensionRestricted, attachment.Name, ex));
                    }
                }
            }


            // Null tells the caller the attachment passed. The report built above is then
            // discarded.
            if (reasons.Count <= 0)
            {
                return null;
            }
            report.Reasons = reasons.ToArray();
            return report;
        }

        /// <summary>
        /// Builds an entry for the reason and fills its Message only when a template is found. The
        /// args fill the template's placeholders and are formatted with the invariant culture, so
        /// numbers look the same in every locale.
        /// </summary>
        private EmailValidationReportEntry FormatValidationEntry(EmailMessageValidationReason reason, params object[] args)
        {
            var reasonEntry = new EmailValidationReportEntry(reason);
            if (ValidationMessages == null)
            {
                return reasonEntry;
            }

            string text;
            // When the reason has no key, TryGetValue leaves text null, and the entry is returned
            // without a Message.
            ValidationMessages.TryGetValue(reason, out text);
            if (text != null)
            {
                reasonEntry.Message = string.Format(CultureInfo.InvariantCulture, text, args);
            }

            return reasonEntry;
        }
    }
}
