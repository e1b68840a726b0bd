using System;
using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.Contracts;

namespace update.Crm.Links {

    /// <summary>
    /// Class TicketsLinkBuilder.
    /// </summary>
    [Export(Name = "Link/KM/$Parent")]
    [Export(Name = "Link/KM/$Children")]
    [Export(Name = "Link/KM/$Child")]
    class TicketsLinkBuilder : IQueryExtensionLinkBuilder, IReadLinkBuilder {

        private const string TicketInfoAreaId = "KM";
        private const string ParentLinkName = "$Parent";
        private const string ChildLinkName = "$Child";
        private const string ChildrenLinkName = "$Children";
        /// <summary>
        /// A ticket's own key is in fields 6 and 7, its parent's key in 71 and 72, and field 73
        /// defines the parent ticket link.
        /// </summary>
        private const int StatNoFieldId = 6;
        private const int SeqNoFieldId = 7;
        private const int ParentStatNoFieldId = 71;
        private const int ParentSeqNoFieldId = 72;
        private const int ParentTicketLinkFieldId = 73;

        public bool ExtendQuery(IInfoAreaService infoArea, IQueryNode node, IBusinessObjectLink link) {
            if (infoArea.InfoAreaId != TicketInfoAreaId) {
                return false;
            }

            switch (link.LinkName) {
                case ParentLinkName:
                    ExtendParentQuery(link, node, infoArea);
                    return true;
                case ChildLinkName:
                // $Child and $Children build the same query, so a $Child query can return several
                // tickets.
                case ChildrenLinkName:
                    ExtendChildrenQuery(link, node, infoArea);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reads the record id of a link.
        /// </summary>
        /// <param name="infoArea">The info area of the link.</param>
        /// <param name="link">The link to read.</param>
        /// <returns>The record id for the given link, if a link could be resolved, <see cref="RecordUid.Invalid" /> otherwise.</returns>
        public RecordUid ReadLink(IInfoAreaService infoArea, IBusinessObjectLink link) {
            // Only $Parent can be read directly; other names throw. A missing source record also
            // throws, unlike the tasks builder, which returns Invalid.
            if (String.CompareOrdinal(link.LinkName, ParentLinkName) == 0) {
            IBusinessObject boSource = infoArea.Read(
                    link.Uid.RecordId,
                    ParentStatNoFieldId,
                    ParentSeqNoFieldId);
            if (boSource == null) {
                throw new LinkRecordNotFoundException(link.Uid);
            }

                // the child references to the parent stat/seq
                FilterOperatorNode filter = Filter.And(
                    Filter.Equals(StatNoFieldId, boSource.Get(ParentStatNoFieldId)),
                    Filter.Equals(SeqNoFieldId, boSource.Get(ParentSeqNoFieldId)));

                // LimitTo(1) picks a single match even if several tickets share the key; which one
                // is returned is not fixed here.
                IBusinessObject destination = infoArea.CreateCommand<IFindCommand>()
                    .Where(filter)
                    .LimitTo(1)
                    .ExecuteSingle();

                if (destination != null) {
                    return destination.Uid;
                }

                return RecordUid.Invalid;
            } else {
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Link name '{0}' is not supported by this link builder.", link.LinkName));
            }
        }

        /// <summary>
        /// Extends the query to return children of a ticket.
        /// </summary>
        /// <param name="link">The <see cref="IBusinessObjectLink"/>.</param>
        /// <param name="node">The query node.</param>
        /// <param name="infoArea">The <see cref="IInfoAreaService"/>.</param>
        private static void ExtendChildrenQuery(IBusinessObjectLink link, IQueryNode node, IInfoAreaService infoArea) {
            // Without a uid the query joins through link field 73; that is only possible at top
            // level or under another ticket node.
            if (!link.Uid.IsValid) {
                if (node.Parent != null && node.Parent.InfoAreaId != TicketInfoAreaId) {
                    throw new InvalidOperationException("Cannot extend a query to return child tickets. The parent query node has to be a ticket node or a valid record uid has to be specified.");
                }
                // top level node can always be extended
                IFieldSchema schema = infoArea.Schema[ParentTicketLinkFieldId];
                node.LinkId = schema.Link.LinkId;
            } else {

            IBusinessObject boSource = infoArea.Read(link.Uid.RecordId,
                    StatNoFieldId,
                    SeqNoFieldId);

            if (boSource == null) {
                throw new LinkRecordNotFoundException(link.Uid);
            }

                // Children are the tickets whose parent key (71/72) equals this ticket's key
                // (6/7); the filter is added to any existing one with And.
                FilterOperatorNode filter = Filter.And(
                    Filter.Equals(ParentStatNoFieldId, boSource.Get(StatNoFieldId)),
                    Filter.Equals(ParentSeqNoFieldId, boSource.Get(SeqNoFieldId)));
                // add the newly created filter to the exist filter
                node.Filter = Filter.Combine(BooleanOperator.And, node.Filter, filter);
            }
        }

        /// <summary>
        /// Extends the query to return the parent of a ticket.
        /// </summary>
        /// <param name="link">The <see cref="IBusinessObjectLink"/>.</param>
        /// <param name="node">The query node.</param>
        /// <param name="infoArea">The <see cref="IInfoAreaService"/>.</param>
        private static void ExtendParentQuery(IBusinessObjectLink link, IQueryNode node, IInfoAreaService infoArea) {
            if (!link.Uid.IsValid) {
                if (node.Parent != null && node.Parent.InfoAreaId != TicketInfoAreaId) {
                    throw new InvalidOperationException("Cannot extend a query to return parent tickets. The parent query node has to be a ticket node or a valid record uid has to be specified.");
                }
                // top level node can always be extended
                IFieldSchema schema = infoArea.Schema[ParentTicketLinkFieldId];
                node.LinkId = schema.Link.LinkId;
            } else {

            IBusinessObject boSource = infoArea.Read(link.Uid.RecordId,
                    ParentStatNoFieldId,
                    ParentSeqNoFieldId);

            if (boSource == null) {
                throw new LinkRecordNotFoundException(link.Uid);
            }

                // Matches the ticket whose own key equals this ticket's stored parent key.
                FilterOperatorNode filter = Filter.And(
                    Filter.Equals(StatNoFieldId, boSource.Get(ParentStatNoFieldId)),
                    Filter.Equals(SeqNoFieldId, boSource.Get(ParentSeqNoFieldId)));
                // add the newly created filter to the exist filter
                node.Filter = Filter.Combine(BooleanOperator.And, node.Filter, filter);
            }
        }
    }
}
