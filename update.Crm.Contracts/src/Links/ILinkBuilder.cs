using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Links
{
    /// <summary>
    /// Base of the link builders that the link builders service registers by link name (and info area).
    /// </summary>
    public interface ILinkBuilder
    {
    }

    /// <summary>
    /// Copies link key values into the target business object.
    /// </summary>
    public interface ILinkFieldBuilder : ILinkBuilder
    {
        void SetLinkFields(IInfoAreaService services, IBusinessObjectLink link, IBusinessObject target);
    }

    /// <summary>
    /// CanBuildLinkRecords should be checked before calling BuildLinkRecords.
    /// </summary>
    public interface ILinkRecordBuilder : ILinkBuilder
    {
        bool CanBuildLinkRecords(IInfoAreaService infoArea, IBusinessObjectLink link);
        System.Collections.Generic.IEnumerable<LinkRecordReference> BuildLinkRecords(IInfoAreaService infoArea, IBusinessObjectLink link);
    }
}
