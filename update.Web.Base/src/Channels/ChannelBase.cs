/*
 * Provides lazily resolved, per-instance access to the channel request context and its services.
 * The context is fetched from the current operation on first use. The message and publish-data
 * services are then resolved from that context's service locator, and each is cached in its field
 * for the life of the instance.
 */
using update.Lib.ComponentModel;
using update.Lib.Contracts.Services;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;
using Operation = update.Lib.ComponentModel.Operation;
using ServiceExtensions = update.Lib.Extensions.ServiceExtensions;
using System.Collections.Generic;

namespace update.Web.Base.Channels
{
	public abstract class ChannelBase
	{
		private IChannelRequestContext _context;
		private IChannelMessageService _messages;
		private IPublishDataService _publishData;

		/// <summary>
		/// Reads through Context, so the first access to this property also resolves and caches the
		/// context.
		/// </summary>
		public update.Lib.Contracts.Services.IServiceLocator Services { get { return Context.Services; } }

		protected IChannelRequestContext Context
		{
			get
			{
				if (_context == null)
					_context = ServiceExtensions.Get<IChannelRequestContext>(Operation.Current);
				return _context;
			}
		}

		public IChannelMessageService Messages
		{
			get
			{
				if (_messages == null)
					_messages = ServiceExtensions.Get<IChannelMessageService>(Context.Services);
				return _messages;
			}
		}

		public IPublishDataService Data
		{
			get
			{
				if (_publishData == null)
					_publishData = ServiceExtensions.Get<IPublishDataService>(Context.Services);
				return _publishData;
			}
		}

		public virtual IDictionary<string, object> RequestParameters { get { return Context.Parameters; } }
	}
}
