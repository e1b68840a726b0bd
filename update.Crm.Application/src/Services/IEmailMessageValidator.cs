using System.Collections.Generic;

namespace update.Crm.Services
{
	/// <summary>
	/// Provides the necessary behavior for validating <see cref="EmailMessage" />s.
	/// </summary>
	/// <example>
	/// This example creates an <see cref="EmailMessage" /> and validates it.
	/// It assumes the <paramref name="uid" /> parameter points to a company, person, lead or an object with an e-mail address directly below.
	/// 
	/// <code>
	/// using System;
	/// using update.Crm.Contracts;
	/// using update.Crm.Services;
	/// using System.Text;
	/// 
	/// namespace update.Crm.Services
	/// {
	///   public static class EmailExamples
	///   {
	///     public static void ValidateMessage(RecordUid uid)
	///     {
	///       if (uid == null)
	///       {
	///         throw new ArgumentNullException("uid");
	///       }
	///       
	///       IEmailService service = uid.Session.Services.Get&lt;IEmailService&gt;();
	///       IEmailMessageBuilder builder = service.CreateMessageBuilder(uid);
	///       EmailMessage message = builder.Build();
	///       
	///       if (message.Uid.IsValid)
	///       {
	///         // Validate the message.
	///         IEmailMessageValidator validator = uid.Session.Services.Get&lt;IEmailService&gt;().CreateValidator();
	///         EmailMessageValidationReport report = validator.Validate(message);
	///       
	///         if (!report.HasErrors)
	///         {
	///           MessageBox.Show("The message is valid!");
	///           return;
	///         }
	///
	///         StringBuilder errors = new StringBuilder();
	///         foreach (EmailMessageValidationError error in report.UniqueErrors)
	///         {
	///           errors.AppendLine(error.Message);
	///         }
	///       
	///         MessageBox.Show("The message contains the following errors:" + Environment.NewLine + errors);
	///       }
	///     }
	///   }
	/// }
	/// </code>
	/// </example>
	public interface IEmailMessageValidator
	{
		/// <summary>
		/// Gets or sets whether the current user should be a sender.
		/// </summary>
		/// <value>
		/// <c>true</c> if the current user should be a sender; otherwise <c>false</c> if not. The default value is <c>true</c>.
		/// </value>
		bool AddCurrentUserAsSender { get; set; }

		/// <summary>
		/// Gets or sets the policy to use when validating an <see cref="EmailMessage" />.
		/// </summary>
		/// <value>
		/// A <see cref="EmailPolicy" /> instance specifying the policy to use when validating the <see cref="EmailMessage" />. The default value is derived from "Setup/System/System Settings/E-mail".
		/// </value>
		EmailPolicy Policy { get; set; }

		/// <summary>
		/// Gets or sets the e-mail validation message resource identifiers.
		/// </summary>
		/// <value>
		/// The e-mail validation message resource identifiers.
		/// </value>
		IDictionary<EmailMessageValidationReason, string> ValidationMessages { get; set; }

		/// <summary>
		/// Validates the specified <see cref="EmailMessage" />.
		/// </summary>
		/// <param name="message">The <see cref="EmailMessage" /> to validate.</param>
		/// <returns>An <see cref="EmailMessageValidationReport" />.</returns>
		EmailMessageValidationReport Validate(EmailMessage message);

		/// <summary>
		/// Validates the specified <see cref="EmailParticipantBase" />.
		/// </summary>
		/// <param name="participant">The <see cref="EmailParticipantBase" />.</param>
		/// <returns>An <see cref="EmailParticipantValidationReport" />.</returns>
		EmailParticipantValidationReport Validate(EmailParticipantBase participant);

		/// <summary>
		/// Validates the specified <see cref="EmailParticipantBase" />
		/// .</summary>
		/// <param name="participant">The <see cref="EmailParticipantBase" />.</param>
		/// <param name="isSender">Whether the participant is the sender of the <see cref="EmailMessage" />.</param>
		/// <returns>An <see cref="EmailParticipantValidationReport" />.</returns>
		/// <remarks>This overload must be used if the sender is not the first participant in the <see cref="EmailMessageParticipantCollection" />.</remarks>
		EmailParticipantValidationReport Validate(EmailParticipantBase participant, bool isSender);

		/// <summary>
		/// Validates the specified <see cref="EmailMessageAttachment" />.
		/// </summary>
		/// <param name="attachment">The <see cref="EmailMessageAttachment" />.</param>
		/// <returns>An <see cref="EmailAttachmentValidationReport" />.</returns>
		EmailAttachmentValidationReport Validate(EmailMessageAttachment attachment);
	}
}
