/*
 * Resolves and queries links between records of the MA info area. A record points to another MA
 * record through a ContactStatNo and ContactSeqNo pair that must equal that record's own StatNo
 * and SeqNo. ReadLink follows only the $Parent link: it reads the pair from the given record and
 * searches for the record that owns it. ExtendQuery narrows a query node in one of two ways. With
 * no record id, it joins the node to its parent node through the RefContact field's link;
 * otherwise it adds an equality filter built from the given record's fields.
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
  /// Link builder implementations for contacts in the contact info area.
  /// </summary>
  [Export(Name = "Link/MA/$Parent")]
  [Export(Name = "Link/MA/$Children")]
  [Export(Name = "Link/MA/$Child")]
  internal class ContactLinkBuilder : IQueryExtensionLinkBuilder
  {
    /// <summary>
    /// Any link name other than $Parent, an unreadable start record, or no matching record gives
    /// RecordUid.Invalid rather than an exception.
    /// </summary>
    public RecordUid ReadLink(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      if (string.CompareOrdinal("$Parent", link.LinkName) != 0)
      {
        return RecordUid.Invalid;
      }

      var contact = infoArea.Read(link.Uid.RecordId, ContactFieldIds.ContactStatNo, ContactFieldIds.ContactSeqNo);

      if (contact == null)
      {
        return RecordUid.Invalid;
      }

      // The contact's ContactStatNo and ContactSeqNo become the StatNo and SeqNo searched for, so
      // the parent is the first MA record whose own key pair equals them; if several records
      // match, only the first is used.
      var person = infoArea.FindFirst(
        Filter.And(
          Filter.Equals(ContactFieldIds.StatNo, contact.Get(ContactFieldIds.ContactStatNo)),
          Filter.Equals(ContactFieldIds.SeqNo, contact.Get(ContactFieldIds.ContactSeqNo))));

      if (person == null)
      {
        return RecordUid.Invalid;
      }

      return person.Uid;
    }

    public bool ExtendQuery(IInfoAreaService infoArea, IQueryNode node, IBusinessObjectLink link)
    {
      // Returning false tells the caller this builder did not handle the node, so queries on other
      // info areas are left unchanged.
      if (infoArea.InfoAreaId != "MA")
      {
        return false;
      }

      switch (link.LinkName)
      {
        case "$Parent":
          return ExtendParentQuery(infoArea, node, link);
        case "$Child":
        case "$Children":
          return ExtendChildrenQuery(infoArea, node, link);
        default:
          return false;
      }
    }

    private static bool ExtendChildrenQuery(IInfoAreaService infoArea, IQueryNode node, IBusinessObjectLink link)
    {
      RecordId personRecordId = link.Uid.RecordId;

      // Without a record id, the node is tied to its parent node by link id instead of by a
      // filter, which needs a parent node of MA or no parent node at all.
      if (personRecordId.IsInvalid)
      {
        if (node.Parent != null && node.Parent.InfoAreaId != "MA")
        {
          throw new InvalidOperationException("Cannot extend a query to return child contacts. The parent query node has to be a contact node or a valid record uid has to be specified.");
        }

        IFieldSchema fieldSchema = infoArea.Schema[ContactFieldIds.RefContact];

        node.LinkId = fieldSchema.Link.LinkId;

        return true;
      }

      var person = infoArea.Read(personRecordId,
                                 ContactFieldIds.StatNo,
                                 ContactFieldIds.SeqNo);

      if (person == null)
      {
        throw new Contracts.Exceptions.LinkRecordNotFoundException(link.Uid);
      }

      // The mapping runs opposite to the parent case: children are records whose ContactStatNo and
      // ContactSeqNo equal this person's StatNo and SeqNo. The new condition is ANDed onto
      // whatever filter the node already had.
      FilterOperatorNode contactFilter = Filter.And(
        Filter.Equals(ContactFieldIds.ContactStatNo, person.Get(ContactFieldIds.StatNo)),
        Filter.Equals(ContactFieldIds.ContactSeqNo, person.Get(ContactFieldIds.SeqNo)));

      node.Filter = Filter.Combine(BooleanOperator.And, node.Filter, contactFilter);

      return true;
    }

    private static bool ExtendParentQuery(IInfoAreaService infoArea, IQueryNode queryNode, IBusinessObjectLink link)
    {
      RecordId contactRecordId = link.Uid.RecordId;

      if (contactRecordId.IsInvalid)
      {
        if (queryNode.Parent != null && queryNode.Parent.InfoAreaId != "MA")
        {
          throw new InvalidOperationException("Cannot extend a query to return the parent contact. The parent query node has to be a contact node or a valid record uid has to be specified.");
        }

        IFieldSchema fieldSchema = infoArea.Schema[ContactFieldIds.RefContact];

        queryNode.LinkId = fieldSchema.Link.LinkId;

        return true;
      }

      var person = infoArea.Read(contactRecordId,
                                 ContactFieldIds.ContactStatNo,
                                 ContactFieldIds.ContactSeqNo);

      if (person == null)
      {
        throw new Contracts.Exceptions.LinkRecordNotFoundException(RecordUid.From(infoArea.InfoAreaId, contactRecordId));
      }

      FilterOperatorNode contactFilter = Filter.And(
        Filter.Equals(ContactFieldIds.StatNo, person.Get(ContactFieldIds.ContactStatNo)),
        Filter.Equals(ContactFieldIds.SeqNo, person.Get(ContactFieldIds.ContactSeqNo)));

      queryNode.Filter = Filter.Combine(BooleanOperator.And, queryNode.Filter, contactFilter);

      return true;
    }
  }
}
