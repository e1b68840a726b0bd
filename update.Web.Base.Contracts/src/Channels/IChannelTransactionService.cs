/*
 * Starts a new IChannelTransaction for channel work.
 */
namespace update.Web.Base.Contracts.Channels
{
	public interface IChannelTransactionService
	{
		IChannelTransaction BeginTransaction();
	}
}
