using System;
using Microsoft.Exchange.WebServices.Data;
using update.Lib.Contracts.Services;

namespace update.Crm.Emails
{
	/// <summary>
	/// A service which interfaces with "Exchange Web Services".
	/// </summary>
	internal interface IEwsService
	{
		/// <summary>
		/// Connects to EWS.
		/// </summary>
		/// <param name="exchangeVersion">The version of Exchange to connect to.</param>
		/// <param name="uri">The URI to EWS.</param>
		/// <param name="credentials">The credentials used to connect to EWS.</param>
		/// <returns><b>true</b> if connected; <b>false</b> otherwise.</returns>
		bool Connect(ExchangeVersion exchangeVersion, Uri uri, ExchangeCredentials credentials);

		/// <summary>
		/// Impersonates the specified SMTP.
		/// </summary>
		/// <param name="smtpToImpersonate">The SMTP to impersonate.</param>
		/// <returns><b>true</b> if successfully impersonated the User; <b>false</b> otherwise.</returns>
		bool Impersonate(string smtpToImpersonate);

		/// <summary>
		/// Instantiates a new instance of the <see cref="EmailMessage"/> class.
		/// </summary>
		/// <returns>The <see cref="EmailMessage"/> class.</returns>
		EmailMessage CreateEmailMessage();

		/// <summary>
		/// Gets the impersonated user smtp.
		/// </summary>
		/// <value>The impersonated user smtp.</value>
		string ImpersonatedUserSmtp { get; }

		/// <summary>
		/// Sends the specified email.
		/// </summary>
		/// <param name="email">The email to send.</param>
		void Send(EmailMessage email);
	}
}
