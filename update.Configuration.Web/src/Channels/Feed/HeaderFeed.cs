/*
 * Writes one configuration header to a channel writer as a single element holding its fields,
 * buttons, info areas, links and optional diagnostic fields. Callers set HeaderName,
 * AlternateHeaderNames, ProcessState and Namespace before the first Feed call. Feed runs Init only
 * once and keeps the found Header for later calls. Subclasses can override the lookup, the writing
 * and the per-button and per-info-area filters.
 */
using System;
using System.Linq;
using System.Globalization;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Web.Base.Contracts.Channels;
using update.Lib.Extensions;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Exceptions;
using update.Configuration.Extensions;
using update.Configuration.Web.Extensions;

namespace update.Configuration.Web.Channels.Feed
{
	[Export(typeof(HeaderFeed), Scope = "$transient")]
	public class HeaderFeed : IChannelFeed
	{
		private readonly IServiceLocator _services;
		public HeaderFeed(IServiceLocator services) {
			if (services == null) {
				throw new ArgumentNullException("services");
			}
			_services = services;
			// The session is resolved once here; both include flags start as true.
			ConfigSession = _services.Get<IConfigurationSession>();
			IncludeActions = true;
			IncludeDiagnosticInformation = true;
		}
		private IConfigurationSession ConfigSession { get; set; }
		public string InfoAreaId { get; set; }
		public string HeaderName { get; set; }
		public string[] AlternateHeaderNames { get; set; }
		public string Namespace { get; set; }
		public ProcessState ProcessState { get; set; }
		public bool IncludeActions { get; set; }
		public bool IncludeDiagnosticInformation { get; set; }
		private static readonly string[] _actionsToIncludeInTheFeed = new string[] {
			"Command"
		};
		#region Overrideables
		protected IServiceLocator Services { get { return _services; } }
		protected Header Header { get; private set; }
		protected bool IsInitialized { get; private set; }
		public void Feed(IChannelWriter writer) {
			if (!IsInitialized)	{
				// The flag is set before Init, so if the lookup throws it is not retried and later
				// calls return without writing.
				IsInitialized = true;
				Init();
			}
			if (Header == null) {
				return;
			}
			Feed(writer, Header);
		}
		protected virtual void Init()
		{
			var headerService = ConfigSession.GetUnitService<IHeaderService>();
			// The name sequence passed to the lookup starts with HeaderName and continues with the
			// alternates, a null array counting as empty; for HeaderName "A" and alternates ["B"]
			// it is "A", "B".
			var names = EnumerableExtensions.Prepend(AlternateHeaderNames.ToEmptyIfNull(), HeaderName);
			var options = new UnitLookupOptions(ProcessState);
			Header = headerService.GetHeaderByFullName(names, options);
			if (Header == null) {
				throw new ConfigurationUnitNotFoundException(string.Format(CultureInfo.CurrentCulture, "Invalid or unknown header '{0}'.", HeaderName));
			}
		}
		protected virtual void Feed(IChannelWriter writer, Header header) {
			// With no Namespace the element is named "header".
			writer.WriteElementStart(Namespace ?? "header");
			writer.Write("headerGroupName", header.HeaderGroupName);
			writer.Write("name", header.HeaderName);
			writer.WriteNameIfNotNull("image", header.Image);
			writer.WriteIfNotNull("text", header.Text);
			writer.Write("flags", (int)header.Flags);
			writer.Write("description", header.Description);
			writer.Write("infoAreaId", header.InfoAreaId);
			// An array is written only for a non-null collection, so an empty collection gives an
			// empty array and a null one gives none.
			if (header.Buttons != null) {
				writer.WriteArrayStart("buttons");
				foreach (var button in header.Buttons) {
					if (IsVisible(button)) {
						button.Feed(writer, "button", ShouldFeedAction(button));
					}
				}
				writer.WriteArrayEnd();
			}
			if (header.InfoAreas != null) {
				writer.WriteArrayStart("infoAreas");
				foreach (var infoArea in header.InfoAreas) {
					if (IsVisible(infoArea)) {
						infoArea.Feed(writer);
					}
				}
				writer.WriteArrayEnd();
			}
			if (header.Links != null) {
				writer.WriteArrayStart("links");
				// Links are written without any visibility filter.
				foreach (var link in header.Links) {
					link.Feed(writer);
				}
				writer.WriteArrayEnd();
			}
			if (IncludeDiagnosticInformation) {
				writer.Write("unitName", header.UnitName);
				writer.Write("unitSubName", header.UnitSubName);
                writer.Write ("configurationId", header.ConfigurationId);
			}
			writer.WriteElementEnd();
		}
		protected virtual bool IsVisible(HeaderInfoArea infoArea) {
			return true;
		}
		protected virtual bool IsVisible(Button button) {
			return true;
		}
		protected virtual bool ShouldFeedAction(Button button) {
			if (IncludeActions) {
				return true;
			}
			// When IncludeActions is false, only actions whose template is exactly "Command" or
			// starts with "$Header" are fed, compared case-sensitively: "$HeaderEdit" passes,
			// "command" does not, and a button without an action gets false.
			var action = button.GetAction();
			return action != null && (_actionsToIncludeInTheFeed.Contains(action.TemplateName, StringComparer.Ordinal) || action.TemplateName.StartsWith("$Header", StringComparison.Ordinal));
		}
		#endregion
	}
}
