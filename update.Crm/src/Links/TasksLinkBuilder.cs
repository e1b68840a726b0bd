/*
 * Handles three task (A1) links: to an appointment (MA), to the parent task, and to child tasks.
 * SetLinkFields copies an appointment's StatNo/SeqNo into the task's appointment reference fields.
 * ExtendQuery sends $Parent and $Children to helpers. When the link has no valid uid, they set the
 * query node's LinkId from the parent link field's schema. Otherwise they AND a StatNo/SeqNo
 * equality filter into the node's existing filter. ReadLink resolves $RelatedAppointment through a
 * link id built from the schema, and resolves $Parent by matching the task's parent pair against
 * other tasks' own pair.
 */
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
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Links {

    /// <summary>
    /// Class TasksLinkBuilder.
    /// </summary>
    [Export(Name = "Link/A1/$RelatedAppointment")]
    [Export(Name = "Link/A1/$Parent")]
    [Export(Name = "Link/A1/$Children")]
    class TasksLinkBuilder : ILinkFieldBuilder, IQueryExtensionLinkBuilder, IReadLinkBuilder {

        private const string TasksInfoAreaId = "A1";
        private const string AppointmentInfoAreaId = "MA";
        private const string RelatedAppointmentLinkName = "$RelatedAppointment";
        private const string ParentLinkName = "$Parent";
        private const string ChildrenLinkName = "$Children";
        /// <summary>
        /// A task is keyed by the pair StatNo/SeqNo. Its parent reference is the pair
        /// ParentStatNo/ParentSeqNo, which holds the parent task's StatNo/SeqNo, so every parent
        /// and child lookup is an equality match across these two pairs.
        /// </summary>
        private const int StatNoFieldId = 0;
        private const int SeqNoFieldId = 1;
        private const int AppointmentStatNoFieldId = 50;
        private const int AppointmentSeqNoFieldId = 51;
        private const int ParentStatNoFieldId = 59;
        private const int ParentSeqNoFieldId = 60;
        /// <summary>
        /// The link ids for these fields are taken from their schema entries at run time, not
        /// stored here.
        /// </summary>
        private const int AppointmentLinkFieldId = 116;
        private const int ParentLinkFieldId = 117;

        void ILinkFieldBuilder.SetLinkFields(IInfoAreaService service, IBusinessObjectLink link, IBusinessObject target) {
            if (service == null) {
                throw new ArgumentNullException("service");
            }
            if (link == null) {
                throw new ArgumentNullException("link");
            }
            if (target == null) {
                throw new ArgumentNullException("target");
            }

            IServiceLocator services = service.Services;
            // Only appointment records can be linked to a task. Any other info area is rejected
            // before anything is read.
            if (link.Uid.InfoAreaId != AppointmentInfoAreaId) {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "'{0}' cannot be linkt to a task using relation '{1}', only recrods from info area '{2}' can.", link.Uid, link.LinkName, AppointmentInfoAreaId));
            }
            // Reads just the two key fields needed for the copy. The info area id comes from the
            // link, and the check above guarantees it is MA.
            IBusinessObject appointment = services.GetInfoAreaService(link.Uid.InfoAreaId).Read(
                link.Uid.RecordId,
                ContactFieldIds.StatNo,
                ContactFieldIds.SeqNo);
            if (appointment == null) {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The appointment with record id {0} does not exist! Link '{1}' could not be created.", link.Uid, link.LinkName));
            }

            // This pair in the task is what ties it to the appointment.
            target.Set(AppointmentStatNoFieldId, appointment.Get(ContactFieldIds.StatNo));
            target.Set(AppointmentSeqNoFieldId, appointment.Get(ContactFieldIds.SeqNo));
        }

        /// <summary>
        /// Returns false and leaves the node untouched when the info area is not tasks, or when the
        /// link name is neither $Parent nor $Children. $RelatedAppointment is therefore never
        /// handled here.
        /// </summary>
        public bool ExtendQuery(IInfoAreaService infoArea, IQueryNode node, IBusinessObjectLink link) {
            if (infoArea.InfoAreaId != TasksInfoAreaId) {
                return false;
            }

            switch (link.LinkName) {
                case ParentLinkName:
                ExtendParentQuery(link, node, infoArea);
                    return true;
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
            // The link id is built from the appointment link field's schema. For example, a LinkId
            // of 0 gives "$Link[MA:0]", and GetLinkedRecord resolves it for the task's record id.
            if (String.CompareOrdinal(RelatedAppointmentLinkName, link.LinkName) == 0) {
                string linkId = string.Format(CultureInfo.InvariantCulture, "$Link[MA:{0}]", infoArea.Schema[AppointmentLinkFieldId].Link.LinkId);
                return infoArea.GetLinkedRecord(link.Uid.RecordId, linkId);
            } else if (String.CompareOrdinal(ParentLinkName, link.LinkName) == 0) {
                // Reads only the task's parent reference pair. If the task is missing, the result
                // is Invalid rather than an exception.
                IBusinessObject boSource = infoArea.Read(
                    link.Uid.RecordId,
                    ParentStatNoFieldId,
                    ParentSeqNoFieldId);

            if (boSource == null) {
                return RecordUid.Invalid;
            }

                // Finds the first task whose own pair equals the parent pair. For example,
                // ParentStatNo 5 and ParentSeqNo 12 match the task with StatNo 5 and SeqNo 12.
                IBusinessObject boDestination = infoArea.FindFirst(Filter.And(
                    Filter.Equals(StatNoFieldId, boSource.Get(ParentStatNoFieldId)),
                    Filter.Equals(SeqNoFieldId, boSource.Get(ParentSeqNoFieldId))));
            if (boDestination == null) {
                return RecordUid.Invalid;
            }
                return boDestination.Uid;
            } else {
                // $Children and any other link name resolve to Invalid here. Children are reached
                // only through ExtendQuery.
                return RecordUid.Invalid;
            }
        }

        /// <summary>
        /// Extends the query to return children of a task.
        /// </summary>
        /// <param name="link">The <see cref="IBusinessObjectLink"/>.</param>
        /// <param name="node">The query node.</param>
        /// <param name="infoArea">The <see cref="IInfoAreaService"/>.</param>
        private static void ExtendChildrenQuery(IBusinessObjectLink link, IQueryNode node, IInfoAreaService infoArea) {
            // Without a valid record uid, the node is linked through the schema. This is only
            // allowed when the node has no parent or is nested under another tasks node.
            if (!link.Uid.IsValid) {
                if (node.Parent != null && node.Parent.InfoAreaId != TasksInfoAreaId) {
                    throw new InvalidOperationException("Cannot extend a query to return child tasks. The parent query node has to be a tasks node or a valid record uid has to be specified.");
                }
                // top level node can always be extended
                IFieldSchema schema = infoArea.Schema[ParentLinkFieldId];
                // The child query uses the link defined on the parent link field, the same one
                // ExtendParentQuery uses.
                node.LinkId = schema.Link.LinkId;
            } else {

                // Reads the source task's own pair. Its children are the tasks whose parent pair
                // equals it.
                IBusinessObject boSource = infoArea.Read(link.Uid.RecordId,
                    StatNoFieldId,
                    SeqNoFieldId);

                if (boSource == null) {
                    // Unlike ReadLink, a missing source record here throws instead of returning
                    // Invalid.
                    throw new LinkRecordNotFoundException(link.Uid);
                }

                // For example, a source task with StatNo 5 and SeqNo 12 selects every task with
                // ParentStatNo 5 and ParentSeqNo 12. Combine with And keeps any filter the node
                // already has.
                FilterOperatorNode filter = Filter.And(
                    Filter.Equals(ParentStatNoFieldId, boSource.Get(StatNoFieldId)),
                    Filter.Equals(ParentSeqNoFieldId, boSource.Get(SeqNoFieldId)));
                // add the newly created filter to the exist filter
                node.Filter = Filter.Combine(BooleanOperator.And, node.Filter, filter);
            }
        }

        /// <summary>
        /// Extends the query to return the parent of a task.
        /// </summary>
        /// <param name="link">The <see cref="IBusinessObjectLink"/>.</param>
        /// <param name="node">The query node.</param>
        /// <param name="infoArea">The <see cref="IInfoAreaService"/>.</param>
        private static void ExtendParentQuery(IBusinessObjectLink link, IQueryNode node, IInfoAreaService infoArea) {
            // The same rule applies as for children: either a valid uid, or a node that is top
            // level or sits under tasks.
            if (!link.Uid.IsValid) {
                if (node.Parent != null && node.Parent.InfoAreaId != TasksInfoAreaId) {
                    throw new InvalidOperationException("Cannot extend a query to return parent tasks. The parent query node has to be a tasks node or a valid record uid has to be specified.");
                }
                // top level node can always be extended
                IFieldSchema schema = infoArea.Schema[ParentLinkFieldId];
                node.LinkId = schema.Link.LinkId;
            } else {

            // Reads the source task's parent pair, the mirror image of the read in
            // ExtendChildrenQuery.
            IBusinessObject boSource = infoArea.Read(link.Uid.RecordId,
                    ParentStatNoFieldId,
                    ParentSeqNoFieldId);

            if (boSource == null) {
                throw new LinkRecordNotFoundException(link.Uid);
            }

                // Selects the task whose own pair equals the source's parent pair, ANDed with the
                // node's existing filter.
                FilterOperatorNode filter = Filter.And(
                    Filter.Equals(StatNoFieldId, boSource.Get(ParentStatNoFieldId)),
                    Filter.Equals(SeqNoFieldId, boSource.Get(ParentSeqNoFieldId)));
                // add the newly created filter to the exist filter
                node.Filter = Filter.Combine(BooleanOperator.And, node.Filter, filter);
            }
        }
    }
}
