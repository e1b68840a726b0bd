/*
 * Batch-wide options; Transact makes ChannelTools run the whole batch inside one transaction.
 */
namespace update.Web.Base.Channels
{
	internal class ChannelRequestsOptions
	{
		public bool Transact { get; set; }

		public ChannelRequestType RequestType { get; set; }
	}
}
