/*
 * Sends community operations to a remote REST service through one shared RestApi client whose
 * default headers are set once in the constructor from settings and from the current CRM user.
 * Each operation builds an anonymous payload from its request object, resets the siteId header for
 * that call, then posts or puts to a fixed path, throws on an error result and maps the body.
 * Invitations take siteId straight from the request's Target. Post operations look it up by
 * info-area scope in a map parsed from the environment setting, but only when that setting holds
 * JSON.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net.Http;
using update.Crm.Contracts;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Settings;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;
using update.Lib.Web.Rest;

namespace update.Crm.Social.Communities
{
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Instantiated by the service factory on behalf of SocialService.")]
	[Export(Name = "Social/Community/CRM.loop")]
	internal sealed class CrmLoopCommunity : ISocialCommunity
	{
		private readonly RestApi _api;
		/// <summary>
		/// Scope-to-site map read from the environment setting; stays null unless that setting is
		/// JSON, and then no post operation sends a siteId.
		/// </summary>
		private readonly dynamic _sites;

		/// <summary>
		/// Throws on a null locator. Any missing setting falls back to its default, so the client
		/// can always be built. With the default environment "production", JsonConvert.IsJson fails
		/// and _sites stays null.
		/// </summary>
		public CrmLoopCommunity([NotNull] IServiceLocator services)
		{
			if (services == null)
			{
				throw new ArgumentNullException("services");
			}
			var session = services.Get<ICrmBaseSession>();
			var settings = services.Get<ISettingsManager>();
			var tenantId = settings.GetValueAs<string>(services, "Social/SOCIAL_CL_TENANTID", null);
			var environment = settings.GetValueAs<string>(services, "Social/SOCIAL_CL_ENVIRONMENT", "production");
			var apiUrl = settings.GetValueAs<string>(services, "Social/SOCIAL_CL_APIURL", "https://loop.vendor.example/api");
			var apiKey = settings.GetValueAs<string>(services, "Social/SOCIAL_CL_APIKEY", "not-configured");
			if (JsonConvert.IsJson(environment))
			{
				_sites = new JsonDeserializer().Deserialize<dynamic>(environment);
			}
			var handler = new WebRequestHandler();
			var client = new HttpClient(handler);
			_api = new RestApi(apiUrl, client);
			if (!string.IsNullOrEmpty(apiKey))
			{
				_api.Headers.Add("apiKey", apiKey);
			}
			// Sent with every request: the current user's person record id as a 64-bit number,
			// taken once when the object is built.
			_api.Headers.Add("userCrmKey", session.User.Person.RecordId.ToInt64().ToString(CultureInfo.CurrentCulture));
			if (!string.IsNullOrEmpty(tenantId))
			{
				_api.Headers.Add("tenantId", tenantId);
			}
		}

		/// <summary>
		/// Target is not part of the body; it is only sent as the siteId header.
		/// </summary>
		public CommunityInvitation CreateInvitation(CommunityInvitationRequest request)
		{
			var data = new
			{
				twistGuid = request.TwistGuid,
				author = request.Author,
				authorExtId = request.AuthorExtId,
				sourceUserId = request.SourceUserId,
				source = request.Source,
				sourceExtId = request.SourceExtId,
				site = request.Site,
				siteExtId = request.SiteExtId,
				guid = request.Guid
			};
			// Clearing first means an empty Target sends no siteId that an earlier call left on
			// the shared headers.
			_api.Headers.Remove("siteId");
			if (!string.IsNullOrEmpty(request.Target))
			{
				_api.Headers.Add("siteId", request.Target);
			}
			return _api.Post("crm/invite", data).ThrowOnError().As<CommunityInvitation>();
		}

		/// <summary>
		/// The result is the HTTP response's success status rather than a mapped body.
		/// </summary>
		public bool MovePostToStage(MoveToStageRequest request)
		{
			var data = new
			{
				postId = request.RecordId,
				externalStageId = request.ExternalStageId,
				content_type = "application/json"
			};
			SetSideIdHeader(request.InfoAreaScope);
			return _api.Put("crm/posts/changeStage", data).ThrowOnError().Message.IsSuccessStatusCode;
		}

		public SocialResponse CreateChildPost(SocialResponseRequest request)
		{
			var data = new
			{
				parentPostId = request.RecordId,
				linkPostId = request.LinkRecordId,
				text = request.Text,
				title = request.Title,
				commentType = request.PostType,
				content_type = "application/json"
			};
			SetSideIdHeader(request.InfoAreaScope);

			return _api.Post("crm/posts/child", data).ThrowOnError().As<SocialResponse>();
		}

		public SocialResponse UpdateChildPost(SocialResponseRequest request)
		{
			var data = new
			{
				postId = request.RecordId,
				text = request.Text,
				title = request.Title,
				commentType = request.PostType,
				content_type = "application/json"
			};
			SetSideIdHeader(request.InfoAreaScope);

			return _api.Put("crm/posts/child", data).ThrowOnError().As<SocialResponse>();
		}

		/// <summary>
		/// Removes any siteId, then sets one only if the map exists and gives a non-empty value for
		/// the scope. For example, with environment {"ideas":"7"} and scope "ideas", siteId is 7;
		/// if the scope maps to an empty string, no siteId is sent.
		/// </summary>
		private void SetSideIdHeader(string scope)
		{
			_api.Headers.Remove("siteId");
			if (_sites == null)
			{
				return;
			}
			var scopeId = _sites[scope];
			if (!string.IsNullOrEmpty(scopeId))
			{
				_api.Headers.Set("siteId", scopeId);
			}
		}
	}
}
