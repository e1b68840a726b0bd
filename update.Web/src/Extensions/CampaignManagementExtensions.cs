/*
 * Writes campaign statistics and campaign tree nodes to a channel writer. A statistic becomes one
 * "campaignStatistic" element with overall counts and a "responses" array of per-response counts.
 * Tree nodes recurse, so each node's element contains its children's elements and the output nests
 * like the tree.
 */
using update.Crm.Contracts.Services;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Extensions
{
	internal static class CampaignManagementExtensions
	{
		public static void Feed(this CampaignStatistic statistic, IChannelWriter writer)
		{
			// A null statistic writes nothing, not even an empty element.
			if (statistic == null)
				return;
			writer.WriteElementStart("campaignStatistic");
			writer.Write("caption", statistic.Caption);
			writer.Write("responseCount", statistic.ResponseCount);
			writer.Write("noResponseCount", statistic.NoResponseCount);
			writer.Write("predictedResponseCount", statistic.PredictedResponseCount);
			writer.Write("campaignPredictedTargetGroupSize", statistic.CampaignPredictedTargetGroupSize);
			// Opened and closed even when Responses is null, so the client gets an empty array
			// rather than a missing field.
			writer.WriteArrayStart("responses");
			if (statistic.Responses != null)
				foreach (var response in statistic.Responses)
				{
					writer.WriteElementStart("response");
					writer.Write("caption", response.Caption);
					writer.Write("responseCount", response.ResponseCount);
					writer.Write("predictedResponseCount", response.PredictedResponseCount);
					writer.Write("noResponseCount", response.NoResponseCount);
					writer.WriteElementEnd();
				}
			writer.WriteArrayEnd();
			writer.WriteElementEnd();
		}

		public static void Feed(this CampaignTreeNode node, IChannelWriter writer)
		{
			writer.WriteElementStart("node");
			writer.Write("path", node.Path);
			node.Uid.Feed(writer);
			if (node.TableCaption != null)
				node.TableCaption.Feed(writer);
			// Unlike "responses", a null Children list leaves out the "children" array entirely,
			// while an empty list still writes an empty array.
			if (node.Children != null)
			{
				writer.WriteArrayStart("children");
				foreach (var child in node.Children)
					child.Feed(writer);
				writer.WriteArrayEnd();
			}
			writer.WriteElementEnd();
		}
	}
}
