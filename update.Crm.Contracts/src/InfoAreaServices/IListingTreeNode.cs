namespace update.Crm.Contracts.InfoAreaServices
{
    /// <summary>
    /// A node of a listing tree (companies linked by a listing catalog).
    /// </summary>
    public interface IListingTreeNode : IListingTreeNodeBase<IListingTreeNode>
    {
    }
}
