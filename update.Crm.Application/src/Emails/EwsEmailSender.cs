/*
 * Sends MailMessage objects through Exchange Web Services using an injected IEwsService, in a
 * fixed three-step order. Connect builds credentials from the account name and negotiates an
 * Exchange version. Impersonate picks the mailbox to act as, and Send maps and submits each
 * message. The _connected and _impersonationSuccessful flags enforce that order, and a step called
 * too early throws a BusinessLogicException. Connect replaces the process-wide certificate
 * validation callback and keeps the previous one, which Send puts back after the message has been
 * handed to the service.
 */
extern alias CrmEws;

using System;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using update.Crm.Contracts;
using update.Lib.Extensions;

namespace update.Crm.Emails
{
    class EwsEmailSender
    {
        /// <summary>
        /// Set by the public Connect before the credentials are built, because the NTLM and Basic
        /// cache entries use this URI as their key.
        /// </summary>
        private Uri _ewsUrl;
        private CrmEws::Microsoft.Exchange.WebServices.Data.ExchangeCredentials _credentials;
        /// <summary>
        /// Holds the result of the service's Impersonate call. Send refuses to run unless it is
        /// true, so a false result blocks sending even though Impersonate itself returns true.
        /// </summary>
        private bool _impersonationSuccessful;
        /// <summary>
        /// The process-wide callback that was active before Connect installed its own. Send
        /// restores it after a send that did not throw.
        /// </summary>
        private RemoteCertificateValidationCallback _previousValidationCallback;
        /// <summary>
        /// Retry cap for one version. Reaching it ends the whole version search, not only the
        /// current version.
        /// </summary>
        private const int ConnectionAttemptFailureLimit = 10;
        private readonly IEwsService _ewsService;
        private bool _connected;

        public EwsEmailSender(IEwsService ewsService)
        {
            _ewsService = ewsService;
        }

        /// <summary>
        /// Validates the inputs, then fixes the endpoint and the credentials before negotiating. It
        /// returns true or throws, because the private Connect throws on failure. A null or empty
        /// URL fails the first check, and a whitespace-only URL such as "  " fails the second.
        /// </summary>
        public bool Connect(string ewsUrl, update.Lib.Contracts.ICredentials ewsImpersonationUserCredentials)
        {
            if (string.IsNullOrEmpty(ewsUrl))
                throw new ArgumentException("Argument is null or empty", "ewsUrl");
            if (string.IsNullOrWhiteSpace(ewsUrl))
                throw new ArgumentException("Argument is null or whitespace", "ewsUrl");
            if (ewsImpersonationUserCredentials == null)
                throw new ArgumentNullException("ewsImpersonationUserCredentials");
            if (string.IsNullOrEmpty(ewsImpersonationUserCredentials.UserName))
                throw new update.Lib.Contracts.Exceptions.BusinessLogicException(ErrorUids.Emails.SendFailed,
                    "EwsImpersonation username cannot be null or empty");

            _ewsUrl = new Uri(ewsUrl);

            // Must run after _ewsUrl is set, because the credential cache entries are keyed to it.
            ProcessCredentials(ewsImpersonationUserCredentials);

            return Connect();
        }

        private void ProcessCredentials(update.Lib.Contracts.ICredentials ewsImpersonationUserCredentials)
        {
            bool isSmtpAddress = ewsImpersonationUserCredentials.UserName.IsSmtpEmailAddress();

            var split = ewsImpersonationUserCredentials.UserName.Split(new[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
            if (!isSmtpAddress && split.Length != 2)
                throw new update.Lib.Contracts.Exceptions.BusinessLogicException(ErrorUids.Emails.SendFailed,
                    string.Format("Invalid account name: {0}. It has to be valid smtp address or format: domain\\username",
                                  ewsImpersonationUserCredentials.UserName));

            if (isSmtpAddress)
                _credentials = new CrmEws::Microsoft.Exchange.WebServices.Data.WebCredentials(ewsImpersonationUserCredentials.UserName,
                                                               ewsImpersonationUserCredentials.Password);
            else
            {
                // Registers NTLM with the domain from split[0] and Basic without a domain, both
                // for the same URI, so the request can answer whichever of the two schemes the
                // server asks for.
                _credentials = new CredentialCache
                                   {
                                       {_ewsUrl, "NTLM", new NetworkCredential(split[1], ewsImpersonationUserCredentials.Password, split[0])},
                                       {_ewsUrl, "Basic", new NetworkCredential(split[1], ewsImpersonationUserCredentials.Password)},
                                   };
            }
        }

        /// <summary>
        /// Tries the ExchangeVersion values in reverse declaration order and stops at the first one
        /// the service accepts.
        /// </summary>
        private bool Connect()
        {
            _previousValidationCallback = ServicePointManager.ServerCertificateValidationCallback;
            // Installs a global callback that accepts a server certificate only when SSL policy
            // reported no errors. The old callback is saved first so that Send can restore it.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => errors == SslPolicyErrors.None;

            Exception connectionException = null;
            _connected = false;
            //from most recent version to oldest with success
            var availableVersions = Enum.GetValues(typeof (CrmEws::Microsoft.Exchange.WebServices.Data.ExchangeVersion))
                .Cast<CrmEws::Microsoft.Exchange.WebServices.Data.ExchangeVersion>().Reverse();
            foreach (var version in availableVersions)
            {
                int connectionAttemptFailures = 0;
                do
                {
                    try
                    {
                        // A false return without an exception leaves the do loop through the break
                        // with _connected still false. The next version is then tried without
                        // counting a failure.
                        _connected = _ewsService.Connect(version, _ewsUrl, _credentials);
                        break;
                    }
                    catch (Exception e)
                    {
                        // A version mismatch is not retried. It breaks out at once and moves to
                        // the next lower version, without sleeping and without counting a failure.
                        if (e is CrmEws::Microsoft.Exchange.WebServices.Data.ServiceVersionException)
                            break;

                        connectionException = e;
                        // Any other exception is kept as the inner exception for the final error
                        // and retried after one second. One version can therefore take about ten
                        // seconds before the whole search stops.
                        Thread.Sleep(1000);
                        connectionAttemptFailures++;
                    }
                } while (connectionAttemptFailures < ConnectionAttemptFailureLimit && !_connected);

                if (connectionAttemptFailures >= ConnectionAttemptFailureLimit)
                    break; //stop attempts for every version
                if (_connected)
                    break; //no need for attempts on lower versions
            }

            // Reached when every version reported a mismatch or returned false, or when the
            // failure limit was hit. connectionException is null if no other exception occurred.
            if (!_connected)
                throw new update.Lib.Contracts.Exceptions.BusinessLogicException(ErrorUids.Emails.SendFailed,
                    string.Format("Couldn't connect to server: {0}", _ewsUrl), connectionException);

            return true;
        }

        /// <summary>
        /// Requires a prior successful Connect. Any exception from the service is wrapped in a
        /// BusinessLogicException; otherwise the method returns true whatever flag value it stored.
        /// </summary>
        public bool Impersonate(string smtpToImpersonate)
        {
            if (!_connected)
                throw new update.Lib.Contracts.Exceptions.BusinessLogicException(ErrorUids.Emails.SendFailed,
                    "There's no connection to server. Call Connect method first.");

            if (string.IsNullOrEmpty(smtpToImpersonate))
                throw new ArgumentException("Argument is null or empty", "smtpToImpersonate");
            if (string.IsNullOrWhiteSpace(smtpToImpersonate))
                throw new ArgumentException("Argument is null or whitespace", "smtpToImpersonate");

            try
            {
                _impersonationSuccessful = _ewsService.Impersonate(smtpToImpersonate);
            }
            catch (Exception e)
            {
                throw new update.Lib.Contracts.Exceptions.BusinessLogicException(ErrorUids.Emails.SendFailed,
                    string.Format("Couldn't impersonate user: {0}", smtpToImpersonate), e);
            }

            return true;
        }

        /// <summary>
        /// Copies the subject, body, sender, recipients, attachments and receipt flags from the
        /// MailMessage onto a message created by the service, then submits it.
        /// </summary>
        public void Send(MailMessage message)
        {
            if (!_connected)
                throw new update.Lib.Contracts.Exceptions.BusinessLogicException(ErrorUids.Emails.SendFailed,
                    "There's no connection to server. Call Connect method first.");
            if (!_impersonationSuccessful)
                throw new update.Lib.Contracts.Exceptions.BusinessLogicException(ErrorUids.Emails.SendFailed,
                    "Impersonation failed or wasn't executed. Call Impersonate method first.");
            if (message == null)
                throw new ArgumentNullException("message");

            var email = _ewsService.CreateEmailMessage();
            email.Subject = message.Subject;
            // IsBodyHtml selects the EWS body type, and the body text is passed through unchanged.
            email.Body = new CrmEws::Microsoft.Exchange.WebServices.Data.MessageBody(
                message.IsBodyHtml ? CrmEws::Microsoft.Exchange.WebServices.Data.BodyType.HTML : CrmEws::Microsoft.Exchange.WebServices.Data.BodyType.Text,
                message.Body);
            // With no From address, the message is sent as the impersonated mailbox's SMTP
            // address.
            email.From = message.From != null ? message.From.Address : _ewsService.ImpersonatedUserSmtp;
            if (message.To.Count != 0)
                message.To.ForEach(r => email.ToRecipients.Add(r.Address));
            if (message.CC.Count != 0)
                message.CC.ForEach(r => email.CcRecipients.Add(r.Address));
            if (message.Bcc.Count != 0)
                message.Bcc.ForEach(r => email.BccRecipients.Add(r.Address));
            // Each attachment is added as a file attachment, using its name and its content
            // stream, so the streams must still be readable at this point.
            if (message.Attachments.Count != 0)
                message.Attachments.ForEach(a => email.Attachments.AddFileAttachment(a.Name, a.ContentStream));
            // Any of Delay, OnFailure or OnSuccess maps to a single EWS delivery receipt request.
            // None and Never leave it off.
            if (message.DeliveryNotificationOptions.HasFlag(DeliveryNotificationOptions.Delay) ||
                message.DeliveryNotificationOptions.HasFlag(DeliveryNotificationOptions.OnFailure) ||
                message.DeliveryNotificationOptions.HasFlag(DeliveryNotificationOptions.OnSuccess))
            {
                email.IsDeliveryReceiptRequested = true;
            }
            // A Disposition-Notification-To header turns on the EWS read receipt, whatever the
            // header's value.
            if (message.Headers.AllKeys.Contains("Disposition-Notification-To"))
            {
                email.IsReadReceiptRequested = true;
            }
            _ewsService.Send(email);

            // Only reached when sending did not throw. An exception in any earlier step leaves the
            // callback installed by Connect in place.
            ServicePointManager.ServerCertificateValidationCallback = _previousValidationCallback;
        }
    }
}
