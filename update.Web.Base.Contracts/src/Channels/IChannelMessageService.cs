/*
 * Accepts channel messages through a single Write operation.
 */
namespace update.Web.Base.Contracts.Channels
{
	public interface IChannelMessageService
	{
		void Write(IChannelMessage message);
	}
}
