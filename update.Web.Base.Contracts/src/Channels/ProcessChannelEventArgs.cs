/*
 * Event data carrying the channel request context being processed.
 */
using System;

namespace update.Web.Base.Contracts.Channels
{
	public class ProcessChannelEventArgs : EventArgs
	{
		public IChannelRequestContext Context { get; set; }
	}
}
