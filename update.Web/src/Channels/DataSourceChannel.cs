/*
 * Streams the results of several data-source requests into one "data" array on the channel writer.
 * Each request's Source selects a service registered under "DataSource/{source}". A service that
 * writes its own output is handed the writer, and any other data source has its items serialized
 * under "items".
 */
using System.Globalization;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;
using update.Web.Channels;
using update.Web.Base.Channels;
using update.Lib.Logging;

namespace update.Web.Channels
{
	[Channel]
	public sealed class DataSourceChannel : Channel
	{
		[ChannelMethod]
		public void GetItems(IChannelWriter writer, DataSourceRequest[] requests)
		{
			// A null request array returns before anything is written, so the response has no
			// "data" array at all.
			if (requests == null)
				return;

			var services = Services;
			// The log level is checked once, before the loop, rather than once per request.
			var isDebuggingRequests = Log.Current.IsLogged(LogFacilities.Requests, LogLevel.Debug);

			writer.WriteArrayStart("data");
			foreach (var request in requests)
			{
				var source = request.Source;
				var dss = services.TryGet((ServiceId)string.Format(CultureInfo.InvariantCulture, "DataSource/{0}", source));

				if(isDebuggingRequests)
					Log.Current.Debug(LogFacilities.Requests, string.Format(CultureInfo.InvariantCulture, "DataSource.GetItems({0})", source));

				// A service that implements neither interface, including a null result from
				// TryGet, writes nothing for its request, so the array can hold fewer entries than
				// there are requests.
				if(dss is IFeedDataSource)
					((IFeedDataSource)dss).FeedData(services, writer, request);
				else
				{
					var ds = dss as IDataSource;
					if (ds != null)
					{
						var items = ds.GetData(services, request);
						ChannelTools.Serialize(writer, "items", items, null);
					}
				}
			}
			writer.WriteArrayEnd();
		}
	}
}
