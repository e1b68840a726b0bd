/*
 * Returns help topics for an absolute URI, and anonymous callers may use it. The options take the
 * session language, the application's default language as fallback, and two web-config flags.
 * Topic URLs that point to local files are then rewritten as slash-separated paths relative to the
 * application's physical directory.
 */
using System;
using System.Collections.Generic;
using System.Web;
using update.Configuration.Extensions;
using update.Configuration.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Crm.Contracts;

namespace update.Web.Channels
{
	[Channel]
	public class HelpChannel : Channel
	{

		[ChannelMethod(AllowAnonymousAccess = true)]
		public ICollection<HelpTopic> GetHelp([NotNull] string uri)
		{
			// An empty string also raises ArgumentNullException, not only null.
			if (string.IsNullOrEmpty(uri))
				throw new ArgumentNullException(nameof(uri), "Failed to get help! Argument 'uri' most not be null");

			var crmApplication = Services.Get<ICrmBaseApplication>();
			var options = new GetHelpOptions
			{
				Language = CrmBaseSession.Language,
				FallbackLanguage = crmApplication.DefaultLanguage,
				Debug = Configuration.GetWebConfigValue("System.Debug", false),
				ShowAdminHelp = Configuration.GetWebConfigValue("System.ShowAdminHelp", false),
			};
			// Building the Uri with UriKind.Absolute throws for relative input, so callers must
			// pass a full URI.
			var topics = Services.Get<IHelpService>().GetHelp(Services, new Uri(uri, UriKind.Absolute), options);
			return MapUris(topics);
		}

		private static ICollection<HelpTopic> MapUris(ICollection<HelpTopic> topics)
		{
			if (topics == null)
				return null;

			var context = HttpContext.Current;
			// Outside an HTTP request the topics come back unchanged, because there is no physical
			// path to strip.
			if (context == null)
				return topics;

			var appPhysicalPath = context.Request.ServerVariables["APPL_PHYSICAL_PATH"];
			foreach (var topic in topics)
			{
				if (topic.Url == null)
					continue;

				// A relative Url is passed through unchanged.
				var topicUri = new Uri(topic.Url, UriKind.RelativeOrAbsolute);

				if (topicUri.IsAbsoluteUri && topicUri.IsFile)
				{
					string relativeUri =
						new Uri(topic.Url).LocalPath.Replace(appPhysicalPath, string.Empty)
							.Replace("\\", "/");
					topic.Url = relativeUri;
				}
			}

			return topics;
		}
	}
}
