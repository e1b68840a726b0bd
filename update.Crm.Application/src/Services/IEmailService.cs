using System.Diagnostics.CodeAnalysis;
using System.Net.Mail;
using update.Crm.Contracts;

namespace update.Crm.Services
{
	/// <summary>
	/// Provides the necessary behavior for the E-mail service.
	/// </summary>
	/// <example>
	/// This example creates an <see cref="EmailMessage" /> based on a <see cref="RecordUid" />.
	/// 
	/// <code>
	/// using System;
	/// using update.Crm.Contracts;
	/// using update.Crm.Services;
	/// 
	/// namespace update.Crm.Services
	/// {
	///   public static class EmailExamples
	///   {
	///     public static EmailMessage CreateMessage(RecordUid uid)
	///     {
	///       if (uid == null)
	///       {
	///         throw new ArgumentNullException("uid");
	///       }
	///       
	///       IEmailService service = uid.Session.Services.Get&lt;IEmailService&gt;();
	///       IEmailMessageBuilder builder = service.CreateMessageBuilder(uid);
	///       EmailMessage message = builder.Build();
	///       return message;
	///     }
	///   }
	/// }
	/// </code>
	/// </example>
	public interface IEmailService
	{
		/// <summary>
		/// Gets or sets the policy.
		/// </summary>
		/// <value>
		/// The policy.
		/// </value>
		EmailPolicy Policy { get; set; }


		/// <summary>
		/// Creates an <see cref="IEmailMessageValidator" />.
		/// </summary>
		/// <returns>
		/// An <see cref="IEmailMessageValidator" />.
		/// </returns>
		IEmailMessageValidator CreateValidator();

		/// <summary>
		/// Creates an <see cref="IEmailMessageBuilder" />.
		/// </summary>
		/// <param name="uid">The <see cref="RecordUid" />.</param>
		/// <returns>
		/// An <see cref="IEmailMessageBuilder" />.
		/// </returns>
		IEmailMessageBuilder CreateMessageBuilder(RecordUid uid);

		/// <summary>
		/// Creates an <see cref="IEmailMessageBuilder" />.
		/// </summary>
		/// <param name="uid">The <see cref="RecordUid" />.</param>
		/// <param name="type">The <see cref="EmailType" />.</param>
		/// <returns>
		/// An <see cref="IEmailMessageBuilder" />.
		/// </returns>
		IEmailMessageBuilder CreateMessageBuilder(RecordUid uid, EmailType type);

		/// <summary>
		/// Converts an <see cref="EmailMessage" /> to an <see cref="MailMessage" />.
		/// </summary>
		/// <param name="message">The <see cref="EmailMessage" /> to convert to an <see cref="MailMessage" />.</param>
		/// <returns>An <see cref="MailMessage" />.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		MailMessage ToMailMessage(EmailMessage message);
	}
}
