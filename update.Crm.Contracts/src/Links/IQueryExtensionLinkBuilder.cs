/*
 * Link builder that adds a link to an existing query node; ExtendQuery returns a bool.
 */
using update.Crm.Contracts.Data;
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.Contracts.Links
{
    public interface IQueryExtensionLinkBuilder : ILinkBuilder
    {
        bool ExtendQuery(IInfoAreaService infoArea, IQueryNode node, IBusinessObjectLink link);
    }
}
