/*
 * Link builder that reads a link and returns a RecordUid.
 */
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.Contracts.Links
{
    public interface IReadLinkBuilder : ILinkBuilder
    {
        RecordUid ReadLink(IInfoAreaService infoArea, IBusinessObjectLink link);
    }
}
