/*
 * Pairs a record uid with its table caption result for one graph vertex.
 */
using update.Crm.Contracts.Services;

namespace update.Crm.Contracts
{
	public class CampaignGraphVertexData
	{
		public RecordUid Uid { get; set; }
		public TableCaptionResultItem TableCaption { get; set; }
	}
}
