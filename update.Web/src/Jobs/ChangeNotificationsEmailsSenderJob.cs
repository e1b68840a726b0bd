/*
 * Sends queued change-notification emails on a background timer, but only in the enterprise
 * version. After a 10 second start delay and then every 60 seconds, the callback opens an Autofac
 * scope on the notifications engine container and fetches the messages waiting to be sent. It
 * mails each one as UTF-8 HTML through the email send provider, then reports it to the send
 * processor as sent or as failed. On shutdown the hosting environment calls Stop through
 * IRegisteredObject, and both Stop and Dispose dispose the shared timer.
 */
using System;
using System.Net.Mail;
using System.Text;
using System.Threading;
using System.Web.Hosting;
using Belnevo.NotificationsEngine.ServiceModel;
using Autofac;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Jobs;
using HostingEnvironment = System.Web.Hosting.HostingEnvironment;

namespace update.Web.Jobs
{
    //This class is used to handle communication between Web ASP page and this class.
    //It recieves the stop signal when application is closed and unregisters itself.
    // ReSharper disable once ClassNeverInstantiated.Global
    public class ChangeNotificationsEmailsSenderJob : IRegisteredObject, IDisposable
    {
        /// <summary>
        /// Null outside the enterprise version and after Stop or Dispose; both of those check for
        /// null before disposing it.
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// Starts the sending timer in the enterprise version.
        /// </summary>
        public ChangeNotificationsEmailsSenderJob()
        {
            // Outside the enterprise version no timer is created, so the job does nothing but can
            // still be stopped and disposed.
            if (Application.IsEnterpriseVersion)
                StartTimer();
        }

        /// <summary>
        /// Handles stopping jobs since the parent application is stopped.
        /// </summary>
        /// <param name="immediate">IGNORED</param>
        public void Stop(bool immediate)
        {
            // Setting the field to null after disposal keeps a later Dispose call from disposing
            // the timer a second time.
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }

            // Unregistering removes this object from the hosting environment's registered objects.
            HostingEnvironment.UnregisterObject(this);
        }

        private void StartTimer()
        {
            TimeSpan startAtDelay = TimeSpan.FromSeconds(10);
            TimeSpan pollingInterval = TimeSpan.FromSeconds(60);

            // The callback runs on a thread-pool thread, and a tick that takes longer than 60
            // seconds does not hold back the next one.
            _timer = new Timer(SendChangeNotificationsEmails, null, startAtDelay, pollingInterval);
        }

        private void SendChangeNotificationsEmails(object state)
        {
            // If the notifications engine container is not set up yet, the tick does nothing; the
            // timer keeps running, so the next tick tries again.
            if (NotificationsEnginePlugIn.Container == null)
                return;

            // Each tick gets its own lifetime scope, so the services resolved here are released
            // when the tick ends.
            using (var scope = NotificationsEnginePlugIn.Container.BeginLifetimeScope())
            {
                var logger = scope.Resolve<Belnevo.Infrastructure.Diagnostics.Logging.ILogger<ChangeNotificationsEmailsSenderJob>>();

                logger.Debug("Send change notifications emails callback triggered...");

                try
                {
                    var emailMessagesRetriever = scope.Resolve<IEmailMessagesRetriever>();
                    var emailSendProcessor = scope.Resolve<IEmailSendProcessor>();

                    RetrieveEmailMessagesToSendResponse retrieveMessagesResponse = emailMessagesRetriever.RetrieveEmailMessagesToSend();

                    // A null response, a null list or an empty list all end the tick without
                    // touching the send provider.
                    if (retrieveMessagesResponse != null && 
                        retrieveMessagesResponse.EmailMessagesToSend != null && 
                        retrieveMessagesResponse.EmailMessagesToSend.Count > 0)
                    {
                        // The send provider comes from the plug-in's service locator rather than
                        // from the scope, and it is fetched only when there is something to send.
                        var emailSendProvider = NotificationsEnginePlugIn.Services.Get<IEmailSendProvider>();

                        foreach (var emailMessage in retrieveMessagesResponse.EmailMessagesToSend)
                        {
                            // Each message has its own try block, so a failure is recorded and the
                            // loop moves on to the next message.
                            try
                            {
                                logger.Debug("Starting to send email message {0}...", emailMessage.EmailMessageId);

                                string body = emailMessage.Body;
                                // The tracking URL is appended directly after the body, so a body
                                // of "<p>Hi</p>" becomes "<p>Hi</p>" followed by the URL text.
                                if (!string.IsNullOrEmpty(emailMessage.EmailOpenTrackingUrl))
                                    body = body + emailMessage.EmailOpenTrackingUrl;

                                // The string constructor parses From and EmailTo as addresses; a
                                // malformed address throws here and takes the failure path below.
                                using (var message = new MailMessage(emailMessage.From, emailMessage.EmailTo, emailMessage.Subject, body))
                                {
                                    message.IsBodyHtml = true;
                                    message.BodyEncoding = Encoding.UTF8;
                                    message.SubjectEncoding = Encoding.UTF8;

                                    var arguments = new EmailSendArguments(message);
                                    emailSendProvider.Send(arguments);
                                }

                                logger.Debug("Email message {0} successfully sent...", emailMessage.EmailMessageId);

                                ConfirmEmailMessageAsSuccessfullySentResponse confirmSuccessResponse = 
                                    emailSendProcessor.ConfirmEmailMessageAsSuccessfullySent(new ConfirmEmailMessageAsSuccessfullySentRequest()
                                        {
                                            SentEmailMessageId = emailMessage.EmailMessageId
                                        });

                                if (confirmSuccessResponse != null)
                                {
                                    logger.Debug("Email message {0} successfully confirmed as sent...", emailMessage.EmailMessageId);
                                }
                                else
                                {
                                    logger.Debug("Email message {0} failed to confirm as sent...", emailMessage.EmailMessageId);
                                }
                            }
                            catch (Exception ex)
                            {
                                logger.Error(ex, "Error occurred during sending change notification email {0}.", emailMessage.EmailMessageId);

                                // The failure confirmation has its own try block, so an error
                                // while recording the failure is logged and does not end the loop.
                                try
                                {
                                    ConfirmEmailMessageAsFailedToSendResponse confirmFailureResponse = emailSendProcessor.ConfirmEmailMessageAsFailedToSend(new ConfirmEmailMessageAsFailedToSendRequest()
                                        {
                                            FailedEmailMessageId = emailMessage.EmailMessageId,
                                            ErrorMessage = ex.ToString()
                                        });

                                    if (confirmFailureResponse != null && confirmFailureResponse.FailedEmailMessage != null)
                                    {
                                        logger.Debug("Error message {0} successfully confirmed as failed to send.", confirmFailureResponse.FailedEmailMessage.EmailMessageId);
                                    }
                                }
                                catch (Exception ex2)
                                {
                                    logger.Error(ex2, "Failed to confirm email message as failed for email message {0}.", emailMessage.EmailMessageId);
                                }
                            }
                        }
                    }       
                }
                catch (Exception ex)
                {
                    // Catches errors from resolving the services and retrieving the messages; the
                    // tick ends and the next one starts over.
                    logger.Error(ex, "Error occurred during retrieving email message ready to send.");
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        ~ChangeNotificationsEmailsSenderJob()
        {
            Dispose(false);
        }

        /// <summary>
        /// The timer is disposed only on the Dispose path; on the finalizer path it is left alone
        /// because it may already have been finalized.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }
    }
}
