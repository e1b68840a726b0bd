/*
 * Resolves the "$Parent" and "$ParentLink" link names through the parent link that the info area's
 * schema defines. Reads follow that parent link to the linked record's uid. Query building turns
 * it into a query node that filters on the given record. Dynamic link building is not supported.
 */
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Links;
using update.Crm.Schema;
using update.Lib.Contracts;

namespace update.Crm.Links
{
  /// <summary>
  /// A link builder used to resolve the "$Parent" and "$ParentLink" links
  /// (only applicable if a master data record is the parent of the current record).
  /// </summary>
  [Export(Name = "Link/*/$Parent")]
  [Export(Name = "Link/*/$ParentLink")]
  internal class ParentLinkBuilder : IReadLinkBuilder, IQueryLinkBuilder
  {
    IBusinessObjectLink IQueryLinkBuilder.BuildLink(IInfoAreaService infoArea, IBusinessObjectLink link) => 
      null; // this link builder has fixed links and cannot dynamically build a link

    IQueryNode IQueryLinkBuilder.BuildQueryNode(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      // The parent link is looked up in the schema of the linked record's info area, not in the
      // calling info area's schema as ReadLink does.
      ILinkSchema parentLink = infoArea.Session.DatabaseSchema[link.Uid.InfoAreaId].FindParentLink(true);
      if (parentLink == null)
      {
        return null;
      }

      IFilterNode filter = FilterTools.CreateFilterFor(infoArea.Services, link.Uid);
      // The reverse link id is used because the query goes from the parent record, given by
      // link.Uid, back to its children.
      return new QueryNode
      {
        InfoAreaId = link.Uid.InfoAreaId,
        Filter     = filter,
        LinkId     = parentLink.ReverseLinkId
      };
    }

    RecordUid IReadLinkBuilder.ReadLink(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      ILinkSchema parentLink = infoArea.Schema.FindParentLink(true);
      if (parentLink == null)
      {
        return RecordUid.Invalid;
      }

      string linkedInfoAreaId = parentLink.DestinationInfoAreaId;
      string linkName         = LinkTools.FormatLinkName(linkedInfoAreaId, parentLink.LinkId);

      RecordUid linkedRecord = infoArea.GetLinkedRecord(link.Uid.RecordId, linkName);
      if (linkedRecord.IsValid)
      {
        return linkedRecord;
      }

      // Only a "KP" parent gets a second lookup; any other destination returns the invalid uid as
      // it is.
      if (linkedInfoAreaId != "KP")
      {
        return linkedRecord;
      }

      // Retries through "FI" with the same link id, so a "KP" parent link that finds no record can
      // still resolve to an "FI" record.
      linkName       = LinkTools.FormatLinkName("FI", parentLink.LinkId);
      linkedRecord   = infoArea.GetLinkedRecord(link.Uid.RecordId, linkName);
      return linkedRecord;
    }
  }
}
