/*
 * Campaign tree node: Path is fixed at construction, Parent and Children link nodes, and Uid and
 * TableCaption describe the record.
 */
namespace update.Crm.Contracts.Services
{
    using System.Collections.Generic;

    public class CampaignTreeNode
    {
        public CampaignTreeNode(string path)
        {
            // Children starts empty and has a private setter, so nodes are added to this list
            // rather than replacing it.
            this.Children = new List<CampaignTreeNode>();
            this.Path = path;
        }

        public string Path { get; private set; }
        public RecordUid Uid { get; set; }
        public TableCaptionResultItem TableCaption { get; set; }
        public CampaignTreeNode Parent { get; set; }
        public IList<CampaignTreeNode> Children { get; private set; }
    }
}
