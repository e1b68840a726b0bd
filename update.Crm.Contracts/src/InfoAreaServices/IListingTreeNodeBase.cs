/*
 * Generic tree node: T is the node type reached through each ListingTreeLink child; each node also
 * has a record id and a company name.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IListingTreeNodeBase<T>
    {
        IList<ListingTreeLink<T>> Children { get; set; }
        RecordId RecordId { get; set; }
        string CompanyName { get; set; }
    }
}
