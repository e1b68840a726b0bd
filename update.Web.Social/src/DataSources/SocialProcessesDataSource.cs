/*
 * Writes social processes as an "items" array of key/text elements. One class serves both exported
 * data source names, and the requested name picks the filter.
 */
using update.Crm.Social;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;

namespace update.Web.Social.DataSources
{
	[Export(Name = "DataSource/SocialProcesses")]
	[Export(Name = "DataSource/SocialActiveProcesses")]
	public class SocialProcessesDataSource : IFeedDataSource
	{
		public void FeedData(IServiceLocator services, IChannelWriter writer, DataSourceRequest request)
		{
			var data = services.Get<ISocialService>().GetProcesses();
			// Only SocialActiveProcesses filters; any other source, such as SocialProcesses, lists
			// every process whatever its state.
			var isOnlyActiveProcesses = request.Source == "SocialActiveProcesses";

			writer.WriteArrayStart("items");

			// When the list is null, the array start and end are still written, so the output is
			// an empty array.
			if (data != null)
			{
				foreach (var item in data)
				{
					if (isOnlyActiveProcesses && item.State != Crm.Core.Contracts.ProcessState.Active)
						continue;

					writer.WriteElementStart("item");
					writer.Write("key", item.Id);
					writer.Write("text", item.Label);
					writer.WriteElementEnd();
				}
			}

			writer.WriteArrayEnd();
		}
	}
}
