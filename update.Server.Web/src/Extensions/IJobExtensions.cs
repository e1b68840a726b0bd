/*
 * Lets callers reach the job and task serializers as a resolvable service through
 * ServerWebResolver.
 */
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Web.Base.Contracts.Channels;

namespace update.Server.Web.Extensions
{
	public interface IJobExtensions
	{
		void Feed(IQueuedJob job, IChannelWriter writer, IServiceLocator services);

		void Feed(Task task, IChannelWriter writer);
	}
}
