/*
 * Link builder that turns one link either into another link through BuildLink or into a query node
 * through BuildQueryNode, for an info area.
 */
using update.Crm.Contracts.Data;
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.Contracts.Links
{
    public interface IQueryLinkBuilder : ILinkBuilder
    {
        IBusinessObjectLink BuildLink(IInfoAreaService infoArea, IBusinessObjectLink link);
        IQueryNode BuildQueryNode(IInfoAreaService infoArea, IBusinessObjectLink link);
    }
}
