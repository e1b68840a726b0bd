/*
 * Resolves $GenericLink by first reading the single generically linked record, then building a
 * query node that selects exactly that record by filter.
 */
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Data;
using update.Crm.Filters;
using update.Crm.InfoAreaServices;
using update.Lib.Contracts;

namespace update.Crm.Links
{
  [Export(Name="Link/*/$GenericLink")]
  class GenericLinkBuilder : IReadLinkBuilder, IQueryLinkBuilder
  {
    IBusinessObjectLink IQueryLinkBuilder.BuildLink(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      return null;
    }

    IQueryNode IQueryLinkBuilder.BuildQueryNode(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      // Reading first fixes the target record, so no link id is needed on the node.
      var recordUid = ((IReadLinkBuilder)this).ReadLink(infoArea, link);

      // An unresolved generic link gives no query node at all.
      if (!recordUid.IsValid)
        return null;

      var fitler = FilterTools.CreateFilterFor(infoArea.Services, recordUid);
      // InfoAreaId comes from the resolved record, which may differ from the info area of
      // link.Uid.
      return new QueryNode { InfoAreaId = recordUid.InfoAreaId, Filter = fitler };
    }

    RecordUid IReadLinkBuilder.ReadLink(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      return InfoAreaTools.GetGenericLinkedRecord(infoArea.Services, link.Uid);
    }
  }
}
