/*
 * A batch of parsed channel requests, processed in list order, together with options that apply to
 * the whole batch.
 */
using System.Collections.Generic;

namespace update.Web.Base.Channels
{
	internal class ChannelRequests
	{
		public ChannelRequestsOptions Options { get; set; }

		public IList<ChannelRequest> Items { get { return ( _items ); } }

		private readonly IList<ChannelRequest> _items = new List<ChannelRequest>();

		public ChannelRequests()
		{
			Options = new ChannelRequestsOptions();
		}
	}
}
