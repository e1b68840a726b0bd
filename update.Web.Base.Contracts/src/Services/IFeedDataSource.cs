/*
 * Writes data for a request straight to a channel writer instead of returning it.
 */
using update.Lib.Contracts.Services;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Base.Contracts.Services
{
	public interface IFeedDataSource
	{
		void FeedData(IServiceLocator services, IChannelWriter writer, DataSourceRequest request);
	}
}
