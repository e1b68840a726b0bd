/*
 * Accepts web socket upgrades for channel RPC, requiring same origin and the "channelrpc"
 * subprotocol, and binds each new Connection to the current session's services.
 */
namespace update.Web.Base.Channels.WebSockets {
	using System;
	using System.Web;
	using System.Web.WebSockets;
	using Lib.ComponentModel;
	using Lib.Contracts.Services;
	using Lib.Web.WebSockets;

	internal class HttpHandler : WebSocketsHttpHandler {
		private static readonly AspNetWebSocketOptions _acceptOptions = new AspNetWebSocketOptions {
			RequireSameOrigin = true,
			SubProtocol = "channelrpc"
		};

		protected override AspNetWebSocketOptions AcceptOptions {
			get { return _acceptOptions; }
		}

		protected override WebSocketConnection CreateConnection(HttpContext context) {
			IServiceContainer session = Lib.ComponentModel.Session.Current;

			// Connection reads the session id from these services, so without a session the
			// upgrade fails here.
			if(session == null) {
				throw new NotSupportedException("Creating web socket connections outside a session scope is not supported.");
			}

			return new Connection(session);
		}
	}
}
