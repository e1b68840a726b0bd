/*
 * Offers graph layout through a channel by passing each request straight to the graph service.
 */
using update.Lib.Contracts.Graphs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using System.Xml.XPath;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Css;

namespace update.Web.Base.Channels
{
	[Channel]
	public class GraphChannel : ChannelBase
	{
		public GraphLayout Layout(Graph graph, GraphLayoutOptions options)
		{
			// The service is looked up on every call and is not kept in the channel.
			return this.Context.Services.Get<IGraphService>().Layout(graph, options);
		}
	}
}
