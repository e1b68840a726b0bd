/*
 * Resolves and queries the parent and child hierarchy of IB records. A record names its parent
 * through an InstBaseStatNo and InstBaseSeqNo pair that must equal the parent's StatNo and SeqNo.
 * ReadLink handles only $Parent, asking the info area for the record linked under the name
 * formatted from IB and HierarchyParentLinkId. ExtendQuery either links a query node to its IB
 * parent node through the InstBase field's schema link, or filters the node by the key pair read
 * from the given record.
 */
#region

using System;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Crm.Contracts.Filters;

#endregion

namespace update.Crm.Links
{
  /// <summary>
  /// Link builder implementations for installed base in the installed bases info area.
  /// </summary>
  [Export(Name = "Link/IB/$Parent")]
  [Export(Name = "Link/IB/$Children")]
  internal class InstalledBaseLinkBuilder : IQueryExtensionLinkBuilder
  {
    /// <summary>
    /// Link id passed to LinkTools.FormatLinkName to name the hierarchy link that ReadLink follows.
    /// </summary>
    public const int HierarchyParentLinkId = 2;

    public RecordUid ReadLink(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      if (string.CompareOrdinal("$Parent", link.LinkName) == 0)
      {
        return infoArea.GetLinkedRecord((RecordId) link.Uid, LinkTools.FormatLinkName("IB", HierarchyParentLinkId));
      }

      return RecordUid.Invalid;
    }

    public bool ExtendQuery(IInfoAreaService infoArea, IQueryNode node, IBusinessObjectLink link)
    {
      if (infoArea.InfoAreaId != "IB")
      {
        return false;
      }

      // Within IB, the $Parent and $Children cases extend the node; any other name falls through
      // and still returns true without touching the node.
      switch (link.LinkName)
      {
        case "$Parent":
          ExtendParentQuery(infoArea, node, link);
          return true;
        case "$Children":
          ExtendChildrenQuery(infoArea, node, link);
          return true;
      }
      return true;
    }

    private static void ExtendParentQuery(IInfoAreaService infoArea, IQueryNode node, IBusinessObjectLink link)
    {
      RecordId key = link.Uid.RecordId;

      // An invalid key means there is no start record, so the node is joined to its parent node by
      // the InstBase field's link id; that parent node, if present, has to be an IB node.
      if (key.IsInvalid)
      {
        if (node.Parent != null && node.Parent.InfoAreaId != "IB")
        {
          throw new InvalidOperationException("Cannot extend a query to return the parent installed base. The parent query node has to be a installed base node or a valid record uid has to be specified.");
        }

        IFieldSchema fieldSchema = infoArea.Schema[InstBaseFieldIds.InstBase];

        node.LinkId = fieldSchema.Link.LinkId;

        return;
      }

      var item = infoArea.Read(key,
                               InstBaseFieldIds.InstBaseStatNo,
                               InstBaseFieldIds.InstBaseSeqNo);

      if (item == null)
      {
        throw new Contracts.Exceptions.LinkRecordNotFoundException(link.Uid);
      }

      // Matching the item's InstBaseStatNo and InstBaseSeqNo against StatNo and SeqNo selects its
      // parent. The new condition is placed first in the AND with the existing filter.
      FilterOperatorNode instBaseFilter = Filter.And(
        Filter.Equals(InstBaseFieldIds.StatNo, item.Get(InstBaseFieldIds.InstBaseStatNo)),
        Filter.Equals(InstBaseFieldIds.SeqNo, item.Get(InstBaseFieldIds.InstBaseSeqNo)));

      node.Filter = Filter.Combine(BooleanOperator.And, instBaseFilter, node.Filter);
    }

    private static void ExtendChildrenQuery(IInfoAreaService infoArea, IQueryNode queryNode, IBusinessObjectLink link)
    {
      RecordId key = link.Uid.RecordId;

      if (key.IsInvalid)
      {
        if (queryNode.Parent != null && queryNode.Parent.InfoAreaId != "IB")
        {
          throw new InvalidOperationException("Cannot extend a query to return the parent installed base. The parent query node has to be a installed base node or a valid record uid has to be specified.");
        }

        IFieldSchema fieldSchema = infoArea.Schema[InstBaseFieldIds.InstBase];

        queryNode.LinkId = fieldSchema.Link.LinkId;

        return;
      }

      var item = infoArea.Read(key,
                               InstBaseFieldIds.StatNo,
                               InstBaseFieldIds.SeqNo);

      if (item == null)
      {
        throw new Contracts.Exceptions.LinkRecordNotFoundException(link.Uid);
      }

      // This reverses the parent mapping: children carry this item's StatNo and SeqNo in their
      // InstBaseStatNo and InstBaseSeqNo fields.
      FilterOperatorNode instBaseFilter = Filter.And(
        Filter.Equals(InstBaseFieldIds.InstBaseStatNo, item.Get(InstBaseFieldIds.StatNo)),
        Filter.Equals(InstBaseFieldIds.InstBaseSeqNo, item.Get(InstBaseFieldIds.SeqNo)));

      queryNode.Filter = Filter.Combine(BooleanOperator.And, instBaseFilter, queryNode.Filter);
    }
  }
}
