/*
 * Data types used when composing, validating and sending emails: the message with its participants
 * and attachments, receipt options, options that steer a message builder, validation reports, and
 * the limits of an email policy. Only the participant and validation report types carry behaviour.
 * Participants compare by address and convert to MailAddress. The aggregate report derives an
 * error flag and a flat reason sequence from its parts.
 */
namespace update.Crm.Services
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Net.Mail;
	using System.Text;
	using update.Lib.Contracts.Services;
	using update.Lib.Contracts.Web.Json;
	using update.Lib.Contracts.Annotations;
	using Crm.Contracts.BusinessObjects;
	using update.Lib.Contracts;
	using Contracts;
	using Contracts.Catalogs;
	using Contracts.Data;
	using Contracts.Services;
	using Extensions;
	using update.Lib.Extensions;
	using Lib;

	public class EmailMessage
	{
		private EmailMessageDeliveryOptions _deliveryOptions;

		public string Subject { get; set; }
		public bool IsHtmlBody { get; set; }
		public string Body { get; set; }
		public EmailParticipantBase From { get; set; }
		/// <summary>
		/// Created on first read, so the getter never returns null, even after null was assigned.
		/// </summary>
		public EmailMessageDeliveryOptions DeliveryOptions {
			get { return _deliveryOptions ?? (_deliveryOptions = new EmailMessageDeliveryOptions()); }
			set { _deliveryOptions = value; }
		}
		public EmailParticipantBase[] Recipients { get; set; }
		public EmailMessageAttachment[] Attachments { get; set; }
	}

	public class EmailMessageAttachment
	{
		/// <summary>
		/// DocumentKey or File Name
		/// </summary>
		public string DocumentKeyOrFileName { get; set; }

		/// <summary>
		/// Only a measure fo the file size.
		/// </summary>
		public long SizeInBytes { get; set; }

		/// <summary>
		/// Name of the file being attached.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The format of how the document will be attached to the email message.
		/// </summary>
		public string ContentType { get; set; }
		public string DocumentClass { get; set; }
	}

	public class EmailMessageDeliveryOptions
	{
		/// <summary>
		/// User is notified of when an email message is read by the recipient.
		/// </summary>
		public bool RequestReadReceipt { get; set; }
		/// <summary>
		/// User is notified of when an email message is accepted by the server and successfully delivered.
		/// </summary>
		public bool RequestDeliveryReceipt { get; set; }
	}
	public class EmailMessageBuilderOptions
	{
		/// <summary>
		/// By default, attachments and recipients without addresses are added, and external and
		/// email-field recipients are active. Both field ids start at -1, and company fallback and
		/// external exclusion are off.
		/// </summary>
		public EmailMessageBuilderOptions()
		{
			AddAttachments = true;
			AddRecipientsWithoutEmailAddresses = true;
			ActivateExternalRecipients = true;
			ActivateEmailFieldsRecipients = true;
			BodyFieldId = -1;
			SubjectFieldId = -1;
			FallbackToCompany = false;
			ExcludeExternalRecipients = false;
		}

		public bool AddAttachments { get; set; }
		public bool AddRepRecipientOnly { get; set; }
		public bool AddRecipientsWithoutEmailAddresses { get; set; }
		public bool ActivateExternalRecipients { get; set; }
		public ParticipationType? AddCurrentRepParticipationType { get; set; }
		public int BodyFieldId { get; set; }
		public int SubjectFieldId { get; set; }
		public EmailFromType FromType { get; set; }
		public IList<int> RecipientFields { get; set; }
		public string RecipientsFieldGroupName { get; set; }
		public string DefaultSubject { get; set; }
		public bool ExcludeCurrentRep { get; set; }
		public bool ActivateEmailFieldsRecipients { get; set; }
		public IList<string> ExcludedDocClasses { get; set; }
		public IList<string> ExcludedContentTypes { get; set; }
		public bool FallbackToCompany { get; set; }
		public bool ExcludeExternalRecipients { get; set; }
	}

	[JsonType(typeof(EmailRecordParticipant))]
	[JsonType(typeof(EmailRepParticipant))]
	[JsonType(typeof(EmailUserParticipant))]
	[JsonType(typeof(EmailParticipantBase))]
	public class EmailParticipantBase : IEquatable<EmailParticipantBase>
	{
		public EmailParticipantBase()
		{
			IsActive = true;
		}

		public string EmailAddress { get; set; }
		public string Name { get; set; }
		public ParticipationType ParticipationType { get; set; }
		public bool IsActive { get; set; }
		public bool IsFallbackAddress { get; set; }

		/// <summary>
		/// Addresses compare ordinally ignoring case, so two addresses differing only in letter
		/// case are equal. Null is never equal, and participants that both lack an address are
		/// never equal, not even an instance to itself.
		/// </summary>
		public virtual bool Equals(EmailParticipantBase other)
		{
			if (other == null) {
				return false;
			}

			if (string.IsNullOrEmpty(EmailAddress) && string.IsNullOrEmpty(other.EmailAddress)) {
				return false;
			}

			return String.Compare(EmailAddress, other.EmailAddress, StringComparison.OrdinalIgnoreCase) == 0;
		}

		public virtual MailAddress ToMailAddress()
		{
			// The address goes through international domain name handling first, and the display
			// name is encoded as UTF-8.
			return new MailAddress(EmailTools.FixInternationalDomainName(EmailAddress), Name, Encoding.UTF8);
		}

		/// <summary>
		/// The implementation of this class typically reads the participant
		/// information from the service locator. For example a repobj or record participant.
		/// </summary>
		public virtual bool Read(IServiceLocator services) {
			// The base participant has nothing to load and reports success.
			return true;
		}

		public override string ToString()
		{
			// Formats as Name<address> (participation type) using the current culture.
			return String.Format(CultureInfo.CurrentCulture, "{0}<{1}> ({2})", Name, EmailAddress, ParticipationType);
		}
	}

	public class EmailMessageValidationReport
	{
		public EmailValidationReportEntry[] Reasons { get; set; }
		/// <summary>
		/// Both lists are created once and exposed as mutable IList instances, so callers add
		/// invalid entries to them directly.
		/// </summary>
		private readonly List<EmailAttachmentValidationReport> _invalidAttachments = new List<EmailAttachmentValidationReport>();
		private readonly List<EmailParticipantValidationReport> _invalidRecipients = new List<EmailParticipantValidationReport>();

		public bool ContainsErrors
		{
			get {
				// Any message-level reason, or any invalid recipient or attachment entry, counts
				// as an error, even an entry whose own reason array is null or empty.
				if (this.Reasons != null && this.Reasons.Length > 0) {
					return true;
				}
				if (this.InvalidRecipients.Count > 0) {
					return true;
				}
				if (this.InvalidAttachments.Count > 0) {
					return true;
				}
				return false;
			}
		}

		public IList<EmailParticipantValidationReport> InvalidRecipients
		{
			get { return _invalidRecipients; }
		}

		public IList<EmailAttachmentValidationReport> InvalidAttachments
		{
			get { return _invalidAttachments; }
		}

		public IEnumerator<EmailValidationReportEntry> AllReasons
		{
			// Each read of this property returns a new lazy iterator. It yields message reasons,
			// then recipient reasons, then attachment reasons, skips null arrays, and reflects the
			// lists as they stand while it is being advanced.
			get
			{
				if (this.Reasons != null) {
					foreach (EmailValidationReportEntry reason in this.Reasons) {
						yield return reason;
					}
				}

				foreach (var invalidRecipient in this.InvalidRecipients) {
					if (invalidRecipient.Reasons != null) {
						foreach (EmailValidationReportEntry reason in invalidRecipient.Reasons) {
							yield return reason;
						}
					}
				}

				foreach (var invalidAttachment in this.InvalidAttachments) {
					if (invalidAttachment.Reasons != null) {
						foreach (EmailValidationReportEntry reason in invalidAttachment.Reasons) {
							yield return reason;
						} 
					}
				}
			}
		}
	}

	public class EmailParticipantValidationReport
	{
		public EmailParticipantValidationReport(EmailParticipantBase participant)
		{
			Participant = participant;
		}

		public EmailParticipantBase Participant { get; private set; }
		public EmailValidationReportEntry[] Reasons { get; set; }
	}

	public class EmailAttachmentValidationReport
	{
		public EmailAttachmentValidationReport(EmailMessageAttachment attachment)
		{
			Attachment = attachment;
		}

		public EmailMessageAttachment Attachment { get; private set; }
		public EmailValidationReportEntry[] Reasons { get; set; }
	}

	public class EmailPolicy
	{
		/// <summary>
		/// The default limits are 50 recipients, 10 attachments and an attachment size of 8192 KB,
		/// which is 8 MB.
		/// </summary>
		public EmailPolicy()
		{
			MaxRecipients = 50;
			MaximumAttachmentSizeInKB = 8192;
			MaxAttachments = 10;
		}

		public int MaxRecipients { get; set; }
		public string[] ExcludeFileDocumentClasses { get; set; }
		public string[] IncludeFileExtensions { get; set; }
		public string[] ExcludeContentTypes { get; set; }
		public int MaxAttachments { get; set; }
		public int MaximumAttachmentSizeInKB { get; set; }
	}
}
