/*
 * Answers an email read-tracking request: it reads the emailMessageHash query value and
 * URL-encodes it, resolves a logger and IEmailSendProcessor from a lifetime scope of
 * NotificationsEnginePlugIn.Container, and asks the processor to confirm that message as read. It
 * relies on NotificationsEnginePlugIn.Load having built that container, and it always responds
 * with a transparent PNG.
 */
using System.Web;
using Autofac;
using Belnevo.Infrastructure.Diagnostics.Logging;
using Belnevo.NotificationsEngine.ServiceModel;

namespace update.Web
{
	public class EmailTracker : IHttpHandler
	{
		#region Public Methods and Operators

		public void ProcessRequest(HttpContext context)
		{
			try
			{
				string sendingEmailMessageHash = context.Server.UrlEncode(context.Request.QueryString["emailMessageHash"]);

				using (var lifetimeScope = NotificationsEnginePlugIn.Container.BeginLifetimeScope())
				{
					var logger = lifetimeScope.Resolve<ILogger<EmailTracker>>();
					var emailSendProcessor = lifetimeScope.Resolve<IEmailSendProcessor>();

					logger.Debug("Email {0} read tracking request processing...", sendingEmailMessageHash);

					var result = emailSendProcessor.ConfirmEmailMessageAsSuccessfullyRead(new ConfirmEmailMessageAsSuccessfullyReadRequest { ReadEmailMessageHash = sendingEmailMessageHash });

					// Success is logged only when the processor returns a result that carries a
					// read message; when either is null, nothing further is logged.
					if (result != null && result.ReadEmailMessage != null)
					{
						logger.Debug("Email {0} read tracking request successfully procesed...", sendingEmailMessageHash);
					}
				}
			}
			finally
			{
				// Because this runs in the finally block, the PNG is written whether the hash was
				// confirmed, not found or the processing threw.
				context.Response.ContentType = "image/png";
				context.Response.WriteFile("images/transparent.png");
				context.Response.End();
			}
		}

		#endregion

		#region Public Properties

		public bool IsReusable
		{
			get
			{
				return false;
			}
		}

		#endregion
	}
}
