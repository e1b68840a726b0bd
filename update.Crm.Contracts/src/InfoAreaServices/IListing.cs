/*
 * BuildListingTree builds the listing tree, and BuildListingProducts takes one of its nodes and
 * yields a products tree for that node.
 */
namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IListing
    {
        #region -- Methods ------------------------------------------------------------------------

        IListingTreeNode BuildListingTree();

        IListingProductsTreeNode BuildListingProducts(IListingTreeNode node);

        #endregion
    }
}
