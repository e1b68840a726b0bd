/*
 * Sends mail through EWS when special "EwsImpersonation" credentials exist, otherwise through
 * SmtpClient, using the mail server from application settings. Failures come back as one
 * BusinessLogicException.
 */
using System;
using System.Net.Mail;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Exceptions;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ErrorUids = update.Crm.Contracts.ErrorUids;

namespace update.Crm.Emails
{
	/// <summary>
	/// Implementation of <see cref="IEmailSendProvider" />.
	/// </summary>
	[Export(typeof(IEmailSendProvider), Scope = "update/Application/Crm")]
	internal class EmailSendProvider : IEmailSendProvider
	{
		#region Methods

        #region Interface: IEmailSendProvider

        /// <summary>
        /// Sends an e-mail message using EWS if impersonation credentials are configured, otherwise using SMTP.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <exception cref="BusinessLogicException">Sending failed.</exception>
        public void Send(EmailSendArguments args)
        {
            string mailServer = Application.Current.Get<ICrmApplication>().Settings.MailServer;

            try
            {
                ICredentials credentials;
                // The presence of these credentials alone decides the transport; the mail server
                // setting is not consulted for the choice.
                if (Application.Current.Get<ICrmBaseApplication>().TryGetSpecialUserCredentials("EwsImpersonation", out credentials))
                {
                    SendWithEws(mailServer, args.Message, credentials);
                }
                else SendWithSmtpClient(mailServer, args.Message);
            }
            catch (Exception e)
            {
                // Exceptions that corrupt process state propagate as they are. Every other
                // failure, including the argument checks in SendWithEws, is wrapped with the
                // SendFailed uid, and the original is kept as the inner exception.
                if (e.IsCorruptingState())
                    throw;

                throw new BusinessLogicException(ErrorUids.Emails.SendFailed, "Failed to send email.", e);
            }
        }

        #endregion

        #region Internals

        static void SendWithEws(string mailServer, MailMessage message, ICredentials credentials)
        {
            // EWS needs an explicit server, whereas SMTP can run without one.
            if (String.IsNullOrEmpty(mailServer))
                throw new ArgumentException("Argument is null or empty", "mailServer");
            if (message == null)
                throw new ArgumentNullException("message");
            if (credentials == null)
                throw new ArgumentNullException("credentials");
            var emailSender = new EwsEmailSender(new EwsService());
            emailSender.Connect(mailServer, credentials);
            // The mail is sent as the mailbox given in the message's From address.
            emailSender.Impersonate(message.From.Address);
            emailSender.Send(message);
        }

        static void SendWithSmtpClient(string mailServer, MailMessage message)
        {
            using (var client = new SmtpClient())
            {
                // With no server configured, the host and credentials stay as the parameterless
                // SmtpClient constructor left them, for example from application configuration.
                if (!String.IsNullOrEmpty(mailServer))
                {
                    client.Host = mailServer;
                    client.UseDefaultCredentials = true;
                }
                client.Send(message);
            }
        }
        #endregion

        #region Interface: IInitable

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void Init(IServiceLocator services) { }

        #endregion

        #region Interface: IDisposable
        /// <summary>
        /// Disposes the <see cref="EmailSendProvider" />.
        /// </summary>
        public void Dispose()
        {
            // Standard dispose pattern; the virtual overload holds no resources, so this only
            // suppresses finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
        }
        #endregion

        #endregion
    }
}
