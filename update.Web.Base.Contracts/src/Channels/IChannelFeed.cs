/*
 * Lets an object write its own content into a channel writer.
 */
namespace update.Web.Base.Contracts.Channels
{
	public interface IChannelFeed
	{
		void Feed(IChannelWriter writer);
	}
}
