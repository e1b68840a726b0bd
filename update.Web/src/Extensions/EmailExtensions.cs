/*
 * Serializes email messages and their validation reports to a channel writer. A message writes
 * subject, body, sender, "recipients" and "attachments" arrays and delivery options. A message
 * validation report writes its reasons plus optional arrays of invalid recipients and invalid
 * attachments, each wrapping its own reasons and the offending participant or attachment.
 * Participants pass through one base-typed entry point that forwards rep and record participants
 * to their own overloads, so every participant element carries "__type" and the shared fields.
 */
using update.Crm.Services;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Web.Extensions
{
	internal static class EmailExtensions
	{
		public static void Write(this EmailMessageDeliveryOptions options, IChannelWriter writer)
		{
			writer.WriteElementStart("deliveryOptions");
			writer.Write("requestReadReceipt", options.RequestReadReceipt);
			writer.Write("requestDeliveryReceipt", options.RequestDeliveryReceipt);
			writer.WriteElementEnd();
		}

		public static void Write(this EmailValidationReportEntry entry, IChannelWriter writer)
		{
			writer.WriteElementStart("validationReportEntry");
			// The reason is written as its ToString text rather than as a number.
			writer.Write("reason", entry.Reason.ToString());
			writer.WriteIfNotNull("message", entry.Message);
			writer.WriteElementEnd();
		}

		public static void Write(this EmailAttachmentValidationReport attachmentValidationReport, IChannelWriter writer)
		{
			writer.WriteElementStart("invalidAttachment");

			// Written even when Reasons is null, giving an empty array; the attachment element is
			// left out when Attachment is null.
			writer.WriteArrayStart("reasons");
			if (attachmentValidationReport.Reasons != null)
				foreach (var reason in attachmentValidationReport.Reasons)
					reason.Write(writer);
			writer.WriteArrayEnd();

			if (attachmentValidationReport.Attachment != null)
				attachmentValidationReport.Attachment.Write(writer);

			writer.WriteElementEnd();
		}

		public static void Write(this EmailParticipantValidationReport participantValidationReport, IChannelWriter writer)
		{
			writer.WriteElementStart("invalidRecipient");

			writer.WriteArrayStart("reasons");
			if (participantValidationReport.Reasons != null)
				foreach (var reason in participantValidationReport.Reasons)
					reason.Write(writer);
			writer.WriteArrayEnd();

			if (participantValidationReport.Participant != null)
				participantValidationReport.Participant.Write(writer);

			writer.WriteElementEnd();
		}

		public static void Write(this EmailMessageValidationReport messageValidationReport, IChannelWriter writer)
		{
			writer.WriteElementStart("emailMessageValidationReport");

			writer.WriteArrayStart("reasons");
			if (messageValidationReport.Reasons != null)
				foreach (var reason in messageValidationReport.Reasons)
					reason.Write(writer);
			writer.WriteArrayEnd();

			// Invalid recipients and attachments are written only when their lists are non-empty,
			// so a report without such entries has no such arrays; both lists are read with no
			// null check and so must be non-null.
			if (0 < messageValidationReport.InvalidRecipients.Count)
			{
				writer.WriteArrayStart("invalidRecipients");

				foreach (var receipient in messageValidationReport.InvalidRecipients)
					receipient.Write(writer);
				writer.WriteArrayEnd();
			}

			if (0 < messageValidationReport.InvalidAttachments.Count)
			{
				writer.WriteArrayStart("invalidAttachments");

				foreach (var attachment in messageValidationReport.InvalidAttachments)
					attachment.Write(writer);
				writer.WriteArrayEnd();
			}

			writer.WriteElementEnd();
		}

		public static void Write(this EmailParticipantBase participant, IChannelWriter writer)
		{
			// Recipients, including those in validation reports, use the element name "recipient";
			// rep and record participants still reach their own overloads through the dispatch
			// below.
			participant.Write(writer, "recipient");
		}

		/// <summary>
		/// "__type" carries the runtime type name, so the client can tell the participant kinds
		/// apart. Overload resolution picks this method from the static type, so a derived participant
		/// held as the base type is passed on to its own overload to write its extra fields.
		/// </summary>
		public static void Write(this EmailParticipantBase participant, IChannelWriter writer, string elementName)
		{
			// Each check returns right after delegating, so a rep or record participant is written
			// exactly once; any other participant type falls through to the shared fields below.
			var repParticipant = participant as EmailRepParticipant;
			if (repParticipant != null)
			{
				repParticipant.Write(writer, elementName);
				return;
			}

			var recordParticipant = participant as EmailRecordParticipant;
			if (recordParticipant != null)
			{
				recordParticipant.Write(writer, elementName);
				return;
			}

			writer.WriteElementStart(elementName);
			writer.Write("__type", participant.GetType().Name);
			writer.Write("emailAddress", participant.EmailAddress);
			writer.Write("name", participant.Name);
			writer.Write("participationType", participant.ParticipationType.ToString());
			writer.Write("isActive", participant.IsActive);
			writer.WriteElementEnd();
		}

		/// <summary>
		/// Matches the base overload's fields plus "repId" before "isActive"; a field added to one
		/// participant overload needs adding to all three to keep the elements alike.
		/// </summary>
		public static void Write(this EmailRepParticipant participant, IChannelWriter writer, string elementName)
		{
			writer.WriteElementStart(elementName);
			writer.Write("__type", participant.GetType().Name);
			writer.Write("emailAddress", participant.EmailAddress);
			writer.Write("name", participant.Name);
			writer.Write("participationType", participant.ParticipationType.ToString());
			writer.Write("repId", participant.RepId);
			writer.Write("isActive", participant.IsActive);
			writer.WriteElementEnd();
		}

		public static void Write(this EmailRecordParticipant participant, IChannelWriter writer, string elementName)
		{
			writer.WriteElementStart(elementName);
			writer.Write("__type", participant.GetType().Name);
			writer.Write("emailAddress", participant.EmailAddress);
			writer.Write("name", participant.Name);
			writer.Write("participationType", participant.ParticipationType.ToString());
			writer.Write("isActive", participant.IsActive);
			// The record participant adds its record uid, written by the uid's own Feed after the
			// shared fields.
			participant.Uid.Feed(writer);
			writer.WriteElementEnd();
		}

		public static void Write(this EmailMessageAttachment attachment, IChannelWriter writer)
		{
			writer.WriteElementStart("attachment");
			// The output field is spelled "documentKeyOrFilename", which differs in casing from
			// the property, and clients read it by that spelling.
			writer.Write("documentKeyOrFilename", attachment.DocumentKeyOrFileName);
			writer.Write("sizeInBytes", attachment.SizeInBytes);
			writer.Write("contentType", attachment.ContentType);
			writer.Write("name", attachment.Name);
			writer.Write("documentClass", attachment.DocumentClass);
			writer.WriteElementEnd();
		}

		public static void Write(this EmailMessage emailMessage, IChannelWriter writer)
		{
			writer.WriteElementStart("emailMessage");

			writer.WriteIfNotNull("subject", emailMessage.Subject);
			writer.Write("isHtmlBody", emailMessage.IsHtmlBody);
			writer.WriteIfNotNull("body", emailMessage.Body);

			// The sender goes through the base dispatch under the name "from" and is left out when
			// null, whereas null Recipients or Attachments still give empty arrays.
			if (emailMessage.From != null)
				emailMessage.From.Write(writer, "from");

			writer.WriteArrayStart("recipients");
			if (emailMessage.Recipients != null)
				foreach (var participant in emailMessage.Recipients)
					participant.Write(writer);
			writer.WriteArrayEnd();

			writer.WriteArrayStart("attachments");
			if (emailMessage.Attachments != null)
				foreach (var attachment in emailMessage.Attachments)
					attachment.Write(writer);
			writer.WriteArrayEnd();

			if (emailMessage.DeliveryOptions != null)
				emailMessage.DeliveryOptions.Write(writer);

			writer.WriteElementEnd();
		}
	}
}
