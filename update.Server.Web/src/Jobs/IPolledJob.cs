/*
 * Runs on each poll, writing output given the services and the previous poll time, which may be
 * null.
 */
using System;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Web.Base.Contracts.Channels;

namespace update.Server.Web.Jobs
{
	public interface IPolledJob
	{
		void Execute(IServiceLocator services, IChannelWriter writer, DateTime? lastKnownPollTime);
	}
}
