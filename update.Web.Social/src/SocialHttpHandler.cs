/*
 * Answers every request routed to it with a fixed greeting text.
 */
using System.Diagnostics.CodeAnalysis;
using System.Web;

namespace update.Web.Social
{
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Instantiated by the ASP.NET framework.")]
	class SocialHttpHandler : IHttpHandler
	{
		public void ProcessRequest(HttpContext context)
		{
			context.Response.Write("Hello social world!");
		}

		public bool IsReusable
		{
			// One instance may serve many requests because the handler keeps no state.
			get { return true; }
		}
	}
}
