/*
 * Link builder that reads a link and returns it as another IBusinessObjectLink.
 */
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.Contracts.Links
{
    public interface IQueryReadLinkBuilder : ILinkBuilder
    {
        IBusinessObjectLink ReadLink(IInfoAreaService infoArea, IBusinessObjectLink link);
    }
}
