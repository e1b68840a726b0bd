using System;
using System.Globalization;
using System.Net;
using System.Text;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.Exceptions;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Mobile.SynchronizationLogger;
using update.Web.Base.Contracts;
#if !NETSTANDARD
using System.Web;
using System.Web.SessionState;
#endif

namespace update.Mobile.Services.Web
{
	/// <summary>
	/// An HTTP handler for mobile requests.
	/// </summary>
	public class MobileHttpHandler : IHttpHandler, IRequiresSessionState
	{
		#region IsReusable
		/// <summary>Gets a value indicating whether another request can use the <see cref="IHttpHandler"/> instance.</summary>
		public bool IsReusable { get { return true; } }
		#endregion

		#region ProcessRequest

		/// <summary>Enables processing of HTTP Web requests by a custom HttpHandler that implements the <see cref="IHttpHandler"/> interface.</summary>
		/// <param name="context">An <see cref="HttpContext"/> object that provides references to the intrinsic server objects (for example, Request, Response, Session, and Server) used to service HTTP requests.</param>
		public void ProcessRequest(HttpContext context)
		{
			Log.Current.Debug(LogFacilities.Default, "MobileHttpHandler.ProcessRequest()");

			var response = context.Response;
			response.Clear(); // some mobile service need to be able to configure the response before anything is written e.g. "image"
			response.ContentType = "text/plain";

			var request = context.Request;
			var serviceName = request.Params["Service"];

			#region Log request details
			var requestInfo = new StringBuilder();
			requestInfo.AppendLine(String.Format("MobileHttpHandler.ProcessRequest(): serviceName={0}", serviceName));
			foreach (string key in request.Params.Keys)
			{
				var value = key != null && key.IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0 ? "***" : request.Params[key].ToString();
				requestInfo.AppendLine(String.Format("\t{0}={1}", key, value));
			}
			Log.Current.Debug(LogFacilities.Default, requestInfo.ToString());
			#endregion

			var serviceLocator = ServiceManager.BestLocator;
			var mobileServicesProvider = MobileServices.Current;
			if (mobileServicesProvider == null)
			{
				OnError(HttpStatusCode.ServiceUnavailable, "Mobile services are not available.");
				return;
			}

			var service = !String.IsNullOrEmpty(serviceName) ? mobileServicesProvider.TryGetService(serviceName) : null;
			var requestContext = new RequestContext(context, request.Params, context.Response.Output)
				{
					ServiceName = serviceName,
					Services = serviceLocator,
				};

			OnPreRequest(requestContext);
			try
			{
				if (service != null)
				{
					if (!AssertAuthenticated(requestContext, service))
					{
						OnUnauthorized();
					}
					else
					{
						var session = serviceLocator.Get<ICrmBaseSession>();
						var cfgSession = serviceLocator.Get<IConfigurationSession>();
						var user = session?.User?.UserName;

						#region Reset status if forced
						if (user != null && SyncLogger.GetSyncStatus(user) == SyncLogStatus.ForceResynchronization && 
							!String.Equals(serviceName, "Synchronization", StringComparison.OrdinalIgnoreCase))
						{
							SyncLogger.FinishSyncUser(user);
						}
						#endregion
						if (service.SupportsAsynchronousExecution && AsyncEnabled(serviceName, cfgSession.Configuration))
						{
							var waitingTimeMs = context.Request.Params["AsyncWaitMS"];
							if (!String.IsNullOrEmpty(waitingTimeMs))
							{
								var asyncOperation = new AsynchronousRequest(service, requestContext, 
									CloneContextForAsyncRequest(serviceName, cfgSession.Configuration));
								var waitingTime = new TimeSpan(int.Parse(waitingTimeMs) * TimeSpan.TicksPerMillisecond);
								if (asyncOperation.Execute(waitingTime))
								{
									asyncOperation.CreateResponse(response.Output);
									asyncOperation.Finish(session);
								}
								else
								{
									session.Properties["AsyncOperation"] = asyncOperation;
									asyncOperation.CreatePendingResponse(response.Output);
								}
								return;
							}
						}
						service.ProcessRequest(requestContext);
					}
				}
				else if (!AssertAuthenticated(requestContext, null))
				{
					OnUnauthorized();
				}
				else
				{
					OnError(HttpStatusCode.BadRequest, String.IsNullOrEmpty(serviceName)
						? "Missing service name."
						: String.Format(CultureInfo.InvariantCulture, "Service '{0}' is not available.", serviceName));
				}

				try
				{
					// If any messages got queued through logger, write them out to the SyncLogger.Output
					while (SyncLogger.Output?.Count > 0)
					{
						var lastOutput = SyncLogger.Output.Dequeue();
#pragma warning disable CA2254 // Template should be a static expression
#pragma warning disable S2629 // Logging templates should be constant
						Log.Current.Info(LogFacilities.Performance, lastOutput);
#pragma warning restore S2629 // Logging templates should be constant
#pragma warning restore CA2254 // Template should be a static expression
					}
				}
				catch (Exception ex)
				{
					Log.Current.Warning(LogFacilities.Default, "MobileHttpHandler.ProcessRequest()", ex);
				}
			}
			catch (LoginExpiredException ex)
			{
				requestContext.Error = ex;

				response.AppendHeader("CrmError", "login expired");
				response.Write(ex.Message);
			}
			catch (InvalidLoginException ex)
			{
				requestContext.Error = ex;

				response.AppendHeader("CrmError", "invalid login");
				response.Write(ex.Message);
			}
			catch (Exception ex)
			{
				requestContext.Error = ex;

				response.Write(ex.Message);
			}
			finally
			{
				OnPostRequest(requestContext);
			}
		}

		private static bool AssertAuthenticated(RequestContext context, IMobileService service)
		{
			if (service != null && service is IAllowAnonymousAccess)
				return true;

			var session = context.Services.Get<ICrmBaseSession>();
			if (session.IsAuthenticated())
				return true;
			return false;
		}

		private static void OnPreRequest(RequestContext context)
		{
			var session = context.Services.TryGet<ICrmBaseSession>();
			var cfgSession = context.Services.TryGet<IConfigurationSession>();
			var user = session == null ? null : session.User;
			var cfg = cfgSession == null ? null : cfgSession.Configuration;
			Log.Current.Debug(LogFacilities.Default, 
				String.Format(CultureInfo.InvariantCulture, 
					"Service: '{0}', User '{1}', Config #{2}",
					context.ServiceName,
					user == null ? null : user.UserName,
					cfg == null ? -1 : cfg.Id));
		}

		private static void OnPostRequest(RequestContext context)
		{
			var error = context.Error;
			if (error != null)
			{
				Log.Current.Error(LogFacilities.Default, "Mobile service request failed with an exception.", error);
				var statusCode = HttpStatusCode.InternalServerError;
				if (error is InvalidLoginException || error is AccessDeniedException)
					statusCode = HttpStatusCode.Forbidden;
				OnError(statusCode, error);
			}
		}

		private static void OnError(HttpStatusCode statusCode, string statusDescription)
		{
			var response = HttpContext.Current.Response;
			response.StatusCode = (int)statusCode;
			response.Write(statusDescription);
			response.SetStatusDescription(statusDescription);
			response.TrySkipIisCustomErrors = true;
		}

		private static void OnError(HttpStatusCode statusCode, Exception exception)
		{
			var response = HttpContext.Current.Response;
			response.StatusCode = (int)statusCode;
			response.SetStatusDescription(exception.Message);
			response.Write(exception.Message);
			var ex = exception as BusinessLogicException;
			if (ex != null)
				response.AppendHeader("CrmErrorCode", ex.ErrorUid.Code.ToString());
			response.TrySkipIisCustomErrors = true;
		}

		private static bool AsyncEnabled(string serviceName, IWebConfigurationValueService config)
		{
			var disabledServices = config["System.DisableAsyncExecution"];
			return String.IsNullOrEmpty(disabledServices) || !disabledServices.Contains(serviceName);
		}

		private static bool CloneContextForAsyncRequest(string serviceName, IWebConfigurationValueService config)
		{
			var noCloneServices = config["System.AsyncUseOriginalCoreContext"];
			if (String.IsNullOrEmpty(noCloneServices))
				return true;
			if (noCloneServices == "*")
				return false;
			return !noCloneServices.Contains(serviceName);
		}

		private static void OnUnauthorized()
		{
			OnError(HttpStatusCode.Forbidden, "user not authenticated");
		}
		#endregion
	}
}
