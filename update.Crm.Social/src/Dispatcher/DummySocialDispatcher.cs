/*
 * Answers dispatcher calls locally after a three-second wait and lets the message text choose the
 * result. If the text contains a brace-delimited block, that block is deserialized as the
 * response, so a caller can ask for any status. Otherwise the result is an Ok response with a
 * fresh correlation token prefixed by the call kind.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Threading;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Web.Json;

namespace update.Crm.Social.Dispatcher
{
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Instantiated by the service factory on behalf of SocialService.")]
	[Export(Name = "Social/Dispatcher/Dummy")]
	internal sealed class DummySocialDispatcher : ISocialDispatcher
	{
		/// <summary>
		/// Matches the first '{' up to the next '}'. Nested objects are therefore cut at their
		/// first closing brace: for "a {x:{y}} b" the match is "{x:{y}".
		/// </summary>
		private static readonly Regex _rexJson = new Regex(@"\{[^\}]*\}");

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "services", Justification = "Not used but required because passed in by the factory!")]
		public DummySocialDispatcher(IServiceLocator services)
		{

		}

		public DispatcherResponse SendReply(DispatcherReplyRequest request)
		{
			Thread.Sleep(TimeSpan.FromSeconds(3));
			var response = ParseResponse(request.Text);
			if (response == null)
			{
				response = new DispatcherResponse();
				response.Status = DispatcherStatus.Ok;
				response.CorrelationToken = "DummyReply(" + Guid.NewGuid() + ")";
				response.ErrorDescription = null;
			}
			return response;
		}

		public DispatcherResponse SendInvite(DispatcherInviteRequest request)
		{
			Thread.Sleep(TimeSpan.FromSeconds(3));
			var response = ParseResponse(request.Text);
			if (response == null)
			{
				response = new DispatcherResponse();
				response.Status = DispatcherStatus.Ok;
				response.CorrelationToken = "DummyInvite(" + Guid.NewGuid() + ")";
				response.ErrorDescription = null;
			}
			return response;
		}

		/// <summary>
		/// Returns null for null or empty text, or when no brace block is found, so the caller
		/// falls back to its default response. Otherwise it returns whatever JsonConvert.To makes
		/// of the block.
		/// </summary>
		private static DispatcherResponse ParseResponse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}
			var match = _rexJson.Match(text);
			if (!match.Success)
			{
				return null;
			}
			return JsonConvert.To<DispatcherResponse>(match.Value);
		}
	}
}
