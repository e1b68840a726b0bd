/*
 * Base for remoting channels. It resolves the per-operation request context lazily and once, and
 * exposes that context's service locator so subclasses can look up services through GetService.
 */
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Server.Web.Interfaces;
using update.Web.Base.Contracts.Channels;

namespace update.Server.Web.Channels
{
	public abstract class Channel
	{
		private IChannelRequestContext _context;

		public virtual IServiceLocator Services
		{
			get { return Context.Services; }
		}

		public virtual T GetService<T>() where T : class
		{
			return ServerWebResolver.Get<IServiceExtensions>().Get<T>(Services);
		}

		
		protected virtual IChannelRequestContext Context
		{
			get
			{
				// The context is cached after the first read, so this instance keeps the operation
				// context that was current at that moment.
				if (null == _context)
				{
					var services = ServerWebResolver.Get<IServiceExtensions>();
					_context = services.Get<IChannelRequestContext>(services.OperationCurrent);
				}
				return _context;
			}
		}
	}
}
