using System;
using update.Lib;
using Microsoft.Exchange.WebServices.Data;

namespace update.Crm.Emails
{
	/// <summary>
	/// A wrapper over EWS (exchange web services). This is a thin wrapper and its only purpose is to enable mocking EWS during unit testing.
	/// </summary>
	/// <remarks>
	/// This class is stateful, so it's not thread-safe.
	/// </remarks>
	internal class EwsService : IEwsService
	{
		#region Member Fields

		/// <summary>
		/// Null until Connect succeeds, so Impersonate, CreateEmailMessage, ImpersonatedUserSmtp
		/// and Send all require a prior successful Connect.
		/// </summary>
		ExchangeService _exchangeService;

		#endregion

		#region Methods

		#region Interface: IEwsService

        /// <exception cref="ArgumentNullException">Argument '<paramref name="uri"/>' is <b>null</b>.
        /// <para>-or-</para>
        /// <para>Argument '<paramref name="credentials"/>' is <b>null</b>.</para></exception>
        public bool Connect(ExchangeVersion exchangeVersion, Uri uri, ExchangeCredentials credentials)
        {
            if (uri == null)
                throw new ArgumentNullException("uri");
            if (credentials == null)
                throw new ArgumentNullException("credentials");
            var exchangeService = new ExchangeService(exchangeVersion) { Url = uri, Credentials = credentials };
            // Binding the Inbox is a round trip that proves the URL and credentials work before
            // the service is kept.
            Folder folder = Folder.Bind(exchangeService, WellKnownFolderName.Inbox);
            if (folder == null)
                return false;
            // Only a service that passed the Inbox bind replaces the current one; a failed bind
            // leaves the previous connection in place.
            _exchangeService = exchangeService;
            return true;
        }

        /// <exception cref="ArgumentException">Argument '<paramref name="smtpToImpersonate"/>' is <b>null</b> or is empty.</exception>
        public bool Impersonate(string smtpToImpersonate)
        {
            if (String.IsNullOrEmpty(smtpToImpersonate))
                throw new ArgumentException("Argument is null or empty", "smtpToImpersonate");
            // Impersonation is set on the shared service, so every later message and send acts as
            // this mailbox until it is changed again.
            _exchangeService.ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, smtpToImpersonate);
            // Rebinding the Inbox as the impersonated user checks that the account may act on that
            // mailbox.
            Folder folder = Folder.Bind(_exchangeService, WellKnownFolderName.Inbox);
            return (folder != null);
        }

        public EmailMessage CreateEmailMessage()
        {
            var message = new EmailMessage(_exchangeService);
            return message;
        }

        public string ImpersonatedUserSmtp
        {
            get
            {
                var userId = _exchangeService.ImpersonatedUserId;
                if (null == userId) return null;
                return userId.Id;
            }
        }

        /// <exception cref="ArgumentNullException">Argument '<paramref name="email"/>' is <b>null</b>.</exception>
        public void Send(EmailMessage email)
        {
            if (null == email)
                throw new ArgumentNullException("email");

            // Sends and keeps a copy in the Sent Items folder of the mailbox in effect, which is
            // the impersonated one when impersonation is set.
            email.SendAndSaveCopy(WellKnownFolderName.SentItems);
        }

        #endregion

        #endregion
    }
}
