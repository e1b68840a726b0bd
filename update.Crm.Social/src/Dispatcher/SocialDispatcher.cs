/*
 * Sends replies and invites to a remote outbound REST service. The constructor reads endpoint,
 * auth token, API key, client id and environment from settings and puts the non-empty ones into
 * default headers. The auth token travels in each request body instead. Each send rejects a null
 * request, posts an anonymous payload to "reply" or "invite", throws on an error result and maps
 * the body to a DispatcherResponse.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Settings;
using update.Lib.Web.Rest;

namespace update.Crm.Social.Dispatcher
{
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Instantiated by the service factory on behalf of SocialService.")]
	[Export(Name = "Social/Dispatcher/update")]
	internal sealed class SocialDispatcher : ISocialDispatcher
	{
		private readonly string _authenticationToken;
		private readonly RestApi _api;

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "services", Justification = "Not used yet, but soon!")]
		public SocialDispatcher([NotNull] IServiceLocator services)
		{
			var settings = services.Get<ISettingsManager>();
			var baseUri = settings.GetValueAs(services, "Social/SOCIAL_SD_APIURL", "https://socialdispatcher.vendor.example/SocialOutboundService.svc");
			_authenticationToken = settings.GetValueAs(services, "Social/SOCIAL_SD_AuthToken", "not-configured");
			var apiKey = settings.GetValueAs(services, "Social/SOCIAL_SD_APIKEY", "not-configured");
			var clientId = settings.GetValueAs<string>(services, "Social/SOCIAL_SD_ClientId", "not-configured");
			var environment = settings.GetValueAs<string>(services, "Social/SOCIAL_SD_Environment", "production");
			var client = new HttpClient(new WebRequestHandler());
			_api = new RestApi(baseUri, client);
			if (!string.IsNullOrEmpty(clientId))
			{
				_api.Headers.Add("ClientId", clientId);
			}
			if (!string.IsNullOrEmpty(environment))
			{
				_api.Headers.Add("Environment", environment);
			}
			if (!string.IsNullOrEmpty(apiKey))
			{
				_api.Headers.Add("ApiKey", apiKey);
			}
		}

		/// <summary>
		/// Token read once at construction; both payloads copy it into the body.
		/// </summary>
		public string AuthenticationToken
		{
			get { return _authenticationToken; }
		}

		public DispatcherResponse SendReply([NotNull] DispatcherReplyRequest request)
		{
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}
			// Only replies carry SendPrivate; the invite payload has no such field.
			var data = new
				{
					AuthenticationToken = AuthenticationToken,
					DestinationId = request.ReplyToId,
					Subject = request.Subject,
					Text = request.Text,
					SendPrivate = request.SendPrivate
				};
			return _api.Post("reply", data).ThrowOnError().As<DispatcherResponse>();
		}

		/// <summary>
		/// Same path as SendReply but posted to "invite", with ReplyToId again used as the
		/// destination.
		/// </summary>
		public DispatcherResponse SendInvite([NotNull] DispatcherInviteRequest request)
		{
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}
			var data = new
				{
					AuthenticationToken = AuthenticationToken,
					DestinationId = request.ReplyToId,
					Subject = request.Subject,
					Text = request.Text
				};
			return _api.Post("invite", data).ThrowOnError().As<DispatcherResponse>();
		}
	}
}
