/*
 * Listing tree node whose children are products nodes; it also carries a list of RecordUids.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IListingProductsTreeNode : IListingTreeNodeBase<IListingProductsTreeNode>
    {
        IList<RecordUid> Uids { get; set; }
    }
}
