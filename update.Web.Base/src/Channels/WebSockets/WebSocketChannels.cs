/*
 * Registers a route at the given path whose requests are served by the channel web socket handler.
 */
namespace update.Web.Base.Channels.WebSockets {
	using System.Web.Routing;
	using Lib.Web;

	public static class WebSocketChannels {
		public static void AddWebSocketChannels(this RouteCollection routes, string endpoint) {
			routes.Add(new Route(endpoint, new RouteHttpHandler<HttpHandler>("~/" + endpoint)));
		}
	}
}
