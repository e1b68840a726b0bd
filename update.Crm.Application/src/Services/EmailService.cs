/*
 * Session-scoped e-mail service that reads the attachment and recipient policy from configuration
 * at construction, passes it to each validator and message builder it creates, and converts
 * EmailMessage objects into System.Net.Mail messages. Builders are chosen per info area through
 * the service factory and receive options derived from settings before they are composed.
 * Conversion copies subject and body as UTF-8, adds active recipients by participation type,
 * applies receipt options and loads each attachment into memory from the documents service.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Security.Permissions;
using System.Text;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Settings;

namespace update.Crm.Services
{
	[Export(typeof(IEmailService), Scope = "update/Session/CrmBase")]
	internal class EmailService : IEmailService
	{
		private readonly IServiceFactory _factory;
		private readonly IServiceLocator _services;

		public EmailService( IServiceLocator services )
		{
			if( services == null )
				throw new ArgumentNullException("services");
			_services = services;
			_factory = _services.Get<IServiceFactory>();

			// The policy is read only once, here; each validator and builder receives whatever
			// value Policy holds at the moment it is created.
			this.Policy = CreateEmailPolicy();
		}

		public EmailPolicy Policy { get; set; }

		public IEmailMessageValidator CreateValidator()
		{
			var validator = _services.Create<IEmailMessageValidator>();
			validator.Policy = this.Policy;
			_services.Compose( validator );
			return validator;
		}

		public IEmailMessageBuilder CreateMessageBuilder( RecordUid uid )
		{
			return CreateMessageBuilder(uid, EmailType.Default);
		}

		public IEmailMessageBuilder CreateMessageBuilder( RecordUid uid, EmailType type )
		{
			// Looks up a builder registered for the record's info area, e.g.
			// "EmailMessageBuilders/KP" for info area KP, and otherwise uses the default
			// registration; policy and options are set before Compose.
			var serviceId = "EmailMessageBuilders/" + uid.InfoAreaId;
			ServiceFactoryRegistration registration;
			IEmailMessageBuilder builder;
			if( _factory.TryGetRegistration(serviceId, out registration) )
			{
				builder = (IEmailMessageBuilder) _factory.CreateInstance(serviceId, _services, uid);
			}
			else
			{
				// If no specialized builder is registered: Create default builder.
				builder = (IEmailMessageBuilder) _factory.CreateInstance("EmailMessageBuilders/Default", _services, uid);
			}
			builder.Policy = this.Policy;
			builder.Options = BuildOptions(uid, type);
			_services.Compose( builder );
			return builder;
		}

		[SuppressMessage( "Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters" )]
		public MailMessage ToMailMessage( EmailMessage message )
		{
			if (message == null)
				throw new ArgumentNullException("message");

			var mailMessage = new MailMessage
			{
				Subject = message.Subject,
				IsBodyHtml = message.IsHtmlBody,
				Body = message.Body,
				BodyEncoding = Encoding.UTF8,
				SubjectEncoding = Encoding.UTF8
			};
				
			if( message.From != null )
				mailMessage.From = message.From.ToMailAddress();

			AddRecipientsOfType(mailMessage.To, message, ParticipationType.To);
			AddRecipientsOfType(mailMessage.CC, message, ParticipationType.CC);
			AddRecipientsOfType(mailMessage.Bcc, message, ParticipationType.BCC);

			if( message.DeliveryOptions != null )
			{
				// The read-receipt header needs a sender address, so it is added only when From is
				// set.
				if (message.DeliveryOptions.RequestReadReceipt && mailMessage.From != null)
					mailMessage.Headers.Add("Disposition-Notification-To", mailMessage.From.ToString());

				// A delivery receipt requests notification on success, on failure and on delay
				// together.
				if (message.DeliveryOptions.RequestDeliveryReceipt)
					mailMessage.DeliveryNotificationOptions =
						DeliveryNotificationOptions.OnSuccess |
						DeliveryNotificationOptions.OnFailure |
						DeliveryNotificationOptions.Delay;
			}

			if (message.Attachments != null)
			{
				// Attachments that cannot be found or loaded yield null and are left out, so the
				// message is still built.
				foreach (var emailMessageAttachmentData in message.Attachments)
				{
					var attachment = CreateAttachment(_services, emailMessageAttachmentData);
					if (attachment != null)
						mailMessage.Attachments.Add(attachment);
				}
			}

			return mailMessage;
		}

		private EmailMessageBuilderOptions BuildOptions( RecordUid uid, EmailType type )
		{
			var options = new EmailMessageBuilderOptions();
			var settingsManager = _services.TryGet<ISettingsManager>();
			if( settingsManager == null )
				return options;

			var bodyFieldIdValue = settingsManager.GetValueAs<string>(_services, "EMail.BodyFieldID");

			// For rep notifications, EMail.NotifyRep.BodyFieldIDs holds "infoArea:field" pairs,
			// and the first pair for the record's info area overrides the general body field.
			// Example: "FI:12,KP:7" with info area KP gives "7". Pairs that do not split into
			// exactly two parts are skipped.
			if (type == EmailType.NotifyRep)
			{
				// Sonderbehandlung Reporterinnerung.
				var bodyFieldIdsValue = settingsManager.GetValueAs<string>(_services, "EMail.NotifyRep.BodyFieldIDs");
				if (!string.IsNullOrEmpty(bodyFieldIdsValue))
				{
					foreach (var infoAreaValue in bodyFieldIdsValue.Split(","))
					{
						var parts = infoAreaValue.Split(":");
						if (parts.Length == 2 && parts[0] == uid.InfoAreaId)
						{
							bodyFieldIdValue = parts[1];
							break;
						}
					}
				}
			}

			// The configured text is turned into a field id by the info area service of the
			// record's info area.
			if (!string.IsNullOrEmpty(bodyFieldIdValue))
				options.BodyFieldId = _services.GetInfoAreaService(uid.InfoAreaId).ToFieldId(bodyFieldIdValue);

			var sendCopyToCurrentRep = settingsManager.GetValueAs<string>(_services, "EMail.SendCopyToRep");
			if (!string.IsNullOrEmpty(sendCopyToCurrentRep))
			{
				ParticipationType participationType;
				// An unparsable EMail.SendCopyToRep value is ignored, and the option keeps its
				// default.
				if (EmailTools.TryParseParticipationType(sendCopyToCurrentRep, out participationType))
					options.AddCurrentRepParticipationType = participationType;
			}
			var from = settingsManager.GetValueAs<string>(_services, "EMail.From");
			// Enum.Parse is case-sensitive here and throws for a value that is neither an
			// EmailFromType name nor a number, so an invalid EMail.From setting makes builder
			// creation fail.
			if (!string.IsNullOrEmpty(from))
				options.FromType = (EmailFromType) Enum.Parse(typeof(EmailFromType), from);

			options.FallbackToCompany = settingsManager.GetValueAs<bool>(_services, "EMail.FallbackToCompany", false);
			options.ExcludeCurrentRep = settingsManager.GetValueAs<bool>(_services, "EMail.ExcludeCurrentUser", false);

			return options;
		}

		private EmailPolicy CreateEmailPolicy()
		{
			// Without a configuration session the policy keeps all its defaults; otherwise each
			// limit is parsed with the policy's current default passed to TryParseInt32.
			var sessionService = _services.TryGet<IConfigurationSession>();
			if (sessionService == null)
				return new EmailPolicy();

			var configuration = sessionService.Configuration;
			var emailPolicy = new EmailPolicy();
			emailPolicy.MaxAttachments = configuration["EmailAttachmentsMax"].TryParseInt32(emailPolicy.MaxAttachments);
			emailPolicy.MaximumAttachmentSizeInKB = configuration["EMail.AttachmentsMaxSizeInKB"].TryParseInt32(emailPolicy.MaximumAttachmentSizeInKB);
			emailPolicy.MaxRecipients = configuration["EmailRecipientsMax"].TryParseInt32(emailPolicy.MaxRecipients);

			// Entries may be separated by ',' or ';' and are upper-cased and trimmed, e.g. "pdf;
			// exe" gives "PDF" and "EXE".
			var docClasses = configuration["EMail.AttachmentsExcludedDocumentClasses"];
			if (!string.IsNullOrEmpty(docClasses))
				emailPolicy.ExcludeFileDocumentClasses = docClasses.Split(',', ';').Select(c => c.ToUpperInvariant().Trim()).ToArray();

			var contentTypes = configuration["EMail.AttachmentsExcludedContentTypes"];
			if (!string.IsNullOrEmpty(contentTypes))
				emailPolicy.ExcludeContentTypes = contentTypes.Split(',', ';').Select(t => t.ToUpperInvariant().Trim()).ToArray();

			return emailPolicy;
		}

		private static void AddRecipientsOfType(ICollection<MailAddress> addresses, EmailMessage message, ParticipationType participationType)
		{
			// Scans all recipients on each call, so the three calls keep recipient order within
			// each group. Inactive recipients and those whose ToMailAddress is null are skipped.
			foreach( var recipient in message.Recipients )
			{
				if( recipient.IsActive && recipient.ParticipationType == participationType )
				{
					var mailAddress = recipient.ToMailAddress();
					if (mailAddress != null)
					{
						addresses.Add(mailAddress);
					}
				}
			}
		}

		private static System.Net.Mail.Attachment CreateAttachment(IServiceLocator session, EmailMessageAttachment attachment)
		{
			try
			{
				var documentsService = session.Get<IDocumentsService>();
				var docInfo = documentsService.GetDocumentInfo(attachment.DocumentKeyOrFileName);
				if (docInfo == null)
					return null;

				// The whole document is loaded into memory and rewound so that the attachment
				// reads from the start. The unqualified Attachment here is the nested class, which
				// closes this stream when disposed.
				var docStream = new MemoryStream();
				documentsService.LoadDocument(attachment.DocumentKeyOrFileName, docStream);
				docStream.Seek(0, SeekOrigin.Begin);

				string docName = docInfo.DocumentName;
				var docAttachment = new Attachment(docStream, docName);
				return docAttachment;
			}
			catch (Exception exception)
			{
				Log.Current.Warning(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture,
					"Failed to add attachment '{0}' to the e-mail.", attachment.DocumentKeyOrFileName), exception);
				// Failures are logged and swallowed so that one bad attachment does not stop the
				// message; corrupting-state exceptions are the exception and are rethrown.
				if (exception.IsCorruptingState())
					throw;
			}
			return null;
		}

		#region Attachment class

		private class Attachment : System.Net.Mail.Attachment
		{
			public Attachment(Stream stream, string fileName)
				: base(stream, fileName)
			{
			}

			/// <summary>
			/// Closes the content stream as well, after base disposal.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				base.Dispose(disposing);

				// ObjectDisposedException ist eine mögliche Exception bei AttachmentBase.ContentStream
				try
				{
					if (this.ContentStream != null)
						this.ContentStream.Close();
				}
				catch (ObjectDisposedException)
				{
				}
			}
		}

		#endregion
	}
}
