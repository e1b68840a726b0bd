// Stand-in for ASP.NET SignalR 2 (Microsoft.AspNet.SignalR.Core), which no registry serves: only what update.Web calls.
// There is no transport, since the JS client is not in the tree. A call made on a client through a hub or a hub context
// is kept for the connection it names, so that what the server pushes can be read back (HubConnectionContext.Calls).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Dynamic;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Owin;

namespace Microsoft.AspNet.SignalR
{
	public interface IHubContext
	{
		HubConnectionContext Clients { get; }
	}

	public interface IConnectionManager
	{
		IHubContext GetHubContext<T>() where T : Hub;
	}

	public class HubConfiguration
	{
	}

	public static class GlobalHost
	{
		public static IConnectionManager ConnectionManager { get; } = new DefaultConnectionManager();

		private class DefaultConnectionManager : IConnectionManager
		{
			private readonly ConcurrentDictionary<Type, IHubContext> _contexts = new ConcurrentDictionary<Type, IHubContext>();

			public IHubContext GetHubContext<T>() where T : Hub
			{
				return _contexts.GetOrAdd(typeof(T), t => new HubContext());
			}
		}

		private class HubContext : IHubContext
		{
			public HubConnectionContext Clients { get; } = new HubConnectionContext();
		}
	}

	public abstract class Hub : IDisposable
	{
		public HubCallerContext Context { get; set; }

		public HubCallerConnectionContext Clients { get; set; }

		public virtual Task OnConnected()
		{
			return Task.FromResult(true);
		}

		public virtual Task OnDisconnected(bool stopCalled)
		{
			return Task.FromResult(true);
		}

		public void Dispose()
		{
		}
	}
}

namespace Microsoft.AspNet.SignalR.Hubs
{
	public class ClientCall
	{
		public string ConnectionId { get; set; }
		public string Method { get; set; }
		public object[] Args { get; set; }
	}

	public class HubCallerContext
	{
		public HubCallerContext(string connectionId)
		{
			ConnectionId = connectionId;
		}

		public string ConnectionId { get; }
	}

	public class HubConnectionContext
	{
		public ConcurrentQueue<ClientCall> Calls { get; } = new ConcurrentQueue<ClientCall>();

		public dynamic Client(string connectionId)
		{
			return new ClientProxy(this, connectionId);
		}

		private class ClientProxy : DynamicObject
		{
			private readonly HubConnectionContext _context;
			private readonly string _connectionId;

			public ClientProxy(HubConnectionContext context, string connectionId)
			{
				_context = context;
				_connectionId = connectionId;
			}

			public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
			{
				_context.Calls.Enqueue(new ClientCall { ConnectionId = _connectionId, Method = binder.Name, Args = args });
				// The returned task is always already complete, even if no client holds that
				// connection id.
				result = Task.FromResult(true);
				return true;
			}
		}
	}

	public class HubCallerConnectionContext : HubConnectionContext
	{
		private readonly string _callerId;

		public HubCallerConnectionContext(string callerId)
		{
			_callerId = callerId;
		}

		public dynamic Caller => Client(_callerId);
	}
}

namespace Owin
{
	public static class OwinExtensions
	{
		public static IAppBuilder MapSignalR(this IAppBuilder app, string path, HubConfiguration configuration)
		{
			// This only records the path and configuration in the builder's properties. SignalR's
			// MapSignalR instead adds its hub middleware to the OWIN pipeline, so in this stub no
			// request is ever routed to a hub.
			app.Properties["signalr.path"] = path;
			app.Properties["signalr.configuration"] = configuration;
			return app;
		}
	}
}
