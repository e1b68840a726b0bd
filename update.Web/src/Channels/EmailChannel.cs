using System;
using System.CodeDom.Compiler;
using System.Net.Mail;
using update.Configuration;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Channels;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using update.Web.Contracts.Services;
using update.Web.Extensions;

namespace update.Web.Channels
{
	/// <summary>
	/// <para><c>EmailChannel</c> offers methods for interacting with email-related functions.</para>
	/// </summary>
	[Channel]
	public class EmailChannel : Channel
	{
		/// <summary>
		/// <para>Gets new email message for specified type and CRM record.</para>
		///	<para>Receives the email options from <see cref="GetEmailMessageOptions"/></para>
		/// <para>Returns nothing but simply writes the email message to the writer if the message is created successfully.</para>
		/// </summary>
		/// <param name="writer">Object for outputting the result.</param>
		/// <param name="uid">Source record UID.</param>
		/// <param name="options">Object containing options for getting records email options.</param>	
		[ChannelMethod]
		public void GetMessage(IChannelWriter writer, RecordUid uid, GetEmailMessageOptions options)
		{
			var services = Services;				
			var emailService = services.Get<IEmailService>();
			var messageBuilder = emailService.CreateMessageBuilder (uid, options.Type);
			ApplyOptions (messageBuilder.Options, options);

			var emailMessage = messageBuilder.Build ();

			if (options.Validate) 
			{
				var emailMessageValidationReport = emailService.CreateValidator().Validate (emailMessage);

				if (emailMessageValidationReport != null && emailMessageValidationReport.ContainsErrors)
					EmailExtensions.Write (emailMessageValidationReport, writer);
			}

			EmailExtensions.Write (emailMessage, writer);
			var recordUrl = services.Get<IUrlBuilderService> ().BuildUrl (services, uid);
			writer.WriteElementStart ("urls");
			writer.Write ("webUrl", recordUrl.UrlFor (ApplicationType.Web));
			writer.Write ("winUrl", recordUrl.UrlFor (ApplicationType.Windows));
			writer.Write ("mobileUrl", recordUrl.UrlFor (ApplicationType.WebMobile));
			writer.Write ("touchUrl", recordUrl.UrlFor (ApplicationType.Touch));
			writer.WriteElementEnd ();

			var signature = CrmBaseSession.User.Rep.Get(107);
			if (!string.IsNullOrEmpty(signature))
				writer.Write("signature", signature);
		}

		/// <summary>
		/// <para>Sends the specified EMail message</para>
		/// <para>If Validate is set to true, then the built mail message will be validated first</para>
		/// </summary>
		/// <param name="writer">The channel writer</param>
		/// <param name="emailMessage">The email message to send</param>
		/// <param name="options">The options used when sending the email message</param>
		[ChannelMethod]
		public void Send(IChannelWriter writer, EmailMessage emailMessage, SendEmailMessageOptions options)
		{
			if(emailMessage == null)
				throw new ArgumentNullException(nameof(emailMessage));

			if(options == null)
				options = new SendEmailMessageOptions();

			var services = Services;
			var emailService = services.Get<IEmailService> ();

			if (options.Validate) 
			{
				EmailMessageValidationReport emailMessageValidationReport = emailService.CreateValidator().Validate (emailMessage);

				if (emailMessageValidationReport != null && emailMessageValidationReport.ContainsErrors)
				{
					EmailExtensions.Write (emailMessageValidationReport, writer);
					EmailExtensions.Write (emailMessage, writer);
					return;
				}
			}

			using(MailMessage smtpMessage = emailService.ToMailMessage(emailMessage))
			{
				services.Get<IEmailSendProvider>().Send(new EmailSendArguments(smtpMessage));
			}
		}		

		/// <summary>
		/// Validates the specified EmailMessage by evaluating the field contents, actions and the records attachments if present.
		/// </summary>
		/// <param name="writer">The channel writer</param>
		/// <param name="emailMessage">The email message to validate</param>
		[ChannelMethod]
		public void Validate(IChannelWriter writer, EmailMessage emailMessage)
		{
			if(emailMessage == null)
				throw new ArgumentNullException(nameof(emailMessage));

			EmailMessageValidationReport report = Services.Get<IEmailService>().CreateValidator().Validate (emailMessage);

			if (report != null && report.ContainsErrors)
			{
				EmailExtensions.Write (report, writer);
			}

			EmailExtensions.Write (emailMessage, writer);
		}


        /// <summary>
        /// <para>Gets the user signature</para>
        /// </summary>
        /// <param name="writer">Object for outputting the result.</param>
		[ChannelMethod]
		public void GetSignature(IChannelWriter writer)
		{
			var signature = CrmBaseSession.User.Rep.Get(107);
			if (!string.IsNullOrEmpty(signature))
				writer.Write("Signature", signature);
			else
				Messages.Write(Severity.Information, (string)Texts.Current.TXT_email_text_28);
		}


		private static void ApplyOptions(EmailMessageBuilderOptions target, GetEmailMessageOptions source)
		{
			target.AddAttachments = source.AddAttachments;

			if (source.FromType != EmailFromType.Default)
				target.FromType = source.FromType;

			target.AddRepRecipientOnly = source.AddRepRecipientOnly;
			target.ActivateExternalRecipients = source.ActivateExternalRecipients;
			target.ActivateEmailFieldsRecipients = source.ActivateEmailFieldsRecipients;

			if (source.RecipientsFieldGroupName != null)
				target.RecipientsFieldGroupName = source.RecipientsFieldGroupName;

			if (source.AttachmentFilter != null)
			{
				if(source.AttachmentFilter.ExcludedDocClasses != null)
					target.ExcludedDocClasses = source.AttachmentFilter.ExcludedDocClasses;

				if(source.AttachmentFilter.ExcludedContentTypes != null)
					target.ExcludedContentTypes = source.AttachmentFilter.ExcludedContentTypes;
			}

			target.ExcludeExternalRecipients = source.ExcludeExternalRecipients;
		}

		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class GetEmailMessageOptions
		{
			public GetEmailMessageOptions()
			{
				AddAttachments = true;
				Validate = true;
				ActivateExternalRecipients = true;
				ActivateEmailFieldsRecipients = true;
				AttachmentFilter = new AttachmentFilterOptions();
			}

			public bool AddRepRecipientOnly { get; set; }

			public bool ActivateExternalRecipients { get; set; }

			public bool ExcludeExternalRecipients { get; set; }

			public bool AddAttachments { get; set; }

			public string RecipientsFieldGroupName { get; set; }

			public EmailFromType FromType { get; set; }

			public bool Validate { get; set; }

			public bool ActivateEmailFieldsRecipients { get; set; }

			public AttachmentFilterOptions AttachmentFilter { get; set; }

			public EmailType Type { get; set; }
		}

		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class AttachmentFilterOptions
		{
			public string[] ExcludedDocClasses { get; set; }

			public string[] ExcludedContentTypes { get; set; }
		}

		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class SendEmailMessageOptions
		{
			public SendEmailMessageOptions()
			{
				Validate = true;
				IsBodyHtml = false;
			}

			public bool Validate { get; set; }

			public bool IsBodyHtml { get; set; }
		}
	}
}
