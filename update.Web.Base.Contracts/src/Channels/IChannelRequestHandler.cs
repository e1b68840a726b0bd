/*
 * Processes a channel request context and exposes events around processing, each carrying the
 * context in ProcessChannelEventArgs.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace update.Web.Base.Contracts.Channels
{
	public interface IChannelRequestHandler
	{
		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "PreProcess")]
		event EventHandler<ProcessChannelEventArgs> PreProcessRequest;
		event EventHandler<ProcessChannelEventArgs> PostProcessRequest;
		void ProcessRequest(IChannelRequestContext context);
	}
}
