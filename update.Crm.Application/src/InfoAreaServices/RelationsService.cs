/*
 * Finds companies ("FI"), persons ("KP") or "PE" records related to a record through relation
 * records of info area "PB". FindRelated finds relation records linked to the record and hands
 * each one's id to ReadRelatedBusinessObject. That method reads relation fields 7 to 10 and
 * queries the requested info area by them. CreateRelationFilter works the other way round: it
 * matches relation fields 7 to 10 against the key fields of a given company, person or "PE"
 * record. Both directions share one field mapping.
 */
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Schema;
using update.Lib;
using update.Lib.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace update.Crm.InfoAreaServices
{
    #region RelationsService

    [InfoAreaService("PB")]
    public class RelationsService : InfoAreaServiceBase, IRelatedBusinessObjectInfoArea
    {
        #region Constructors

        public RelationsService(IServiceLocator service, string infoAreaId)
            : base(service, infoAreaId)
        {}

        public RelationsService(IServiceLocator service)
            : this(service, "PB")
        {}

        #endregion Constructors

        #region IRelatedBusinessObjectInfoArea Members

        public ICollection<IBusinessObject> FindRelated(IBusinessObject bo, FindRelatedOptions options)
        {
            Requires.NotNull(bo, "bo");

            var recordUid    = bo.Uid;
            // MaxRows and SkipRows page the relation records, not the related results. After
            // unreadable targets and duplicates are dropped, fewer than MaxRows records can come
            // back.
            var linkedComps  = CreateCommand<IFindCommand>()
                .Select(9, 8, 9, 10)
                .LimitTo(options.MaxRows)
                .SkipInitial(options.SkipRows)
                .LinkedTo(recordUid.AsLink())
                .Execute();

            var results    = new List<IBusinessObject>(linkedComps.Count);
            // Results are de-duplicated by UID. For example, two relation records pointing at the
            // same company give that company once, at the position of its first occurrence.
            var keys       = new Dictionary<RecordUid, IBusinessObject>(linkedComps.Count);
            foreach (var linkedRecord in linkedComps)
            {
                var related = ReadRelatedBusinessObject(linkedRecord.Uid.RecordId, options);
                // Relations whose target is missing, or whose requested info area is unsupported,
                // are skipped instead of failing the whole search.
                if (related == null)
                    continue;
                if (keys.ContainsKey(related.Uid))
                    continue;

                keys.Add(related.Uid, related);
                results.Add(related);
            }

            return results;
        }

        public IBusinessObject ReadRelatedBusinessObject(RecordId recordId, FindRelatedOptions options)
        {
            if (options == null)
                throw new ArgumentNullException("options");

            // Only fields 7 to 10 are read, since the related-record queries need no others. A
            // missing relation gives null.
            var relation = this.Read(recordId, 7, 8, 9, 10);
            if (relation == null)
                return null;

            QueryCommand command;
            // Info areas other than "FI", "KP" and "PE" give null rather than an exception, so
            // FindRelated then returns an empty list.
            switch (options.InfoAreaId)
            {
                case "FI":
                    command = ConstructRelatedCompanyQuery(relation);
                    break;
                case "KP":
                    command = ConstructRelatedPersonQuery(relation);
                    break;
                case "PE":
                    command = ConstructRelatedHumanQuery(relation);
                    break;
                default:
                    return null;
            }

            // Output fields narrow the selection only when given. Without them, the query keeps
            // its default selection.
            if (options.OutputFields != null)
                command.Statement.Select(options.InfoAreaId, options.OutputFields);

            return command.ExecuteSingle(Services);
        }

        /// <summary>
        /// Reads the key fields of the given record and returns an AND filter over the matching
        /// relation fields. A company fills fields 7 and 8, a person fills all four and "PE" fills
        /// 9 and 10. Any other info area throws NotSupportedException.
        /// </summary>
        public IFilterNode CreateRelationFilter(RecordUid uid)
        {
            var infoAreaId = uid.InfoAreaId;
            switch (infoAreaId)
            {
                case "FI":
                    {
                        // Company fields 0 and 1 map to relation fields 7 and 8, the reverse of
                        // ConstructRelatedCompanyQuery.
                        var bo = Services.From(uid).Select(0, 1)
                            .Execute();
                        return Filter.And(
                            Filter.Equals(7, bo.Get(0)),
                            Filter.Equals(8, bo.Get(1)));
                    }
                case "KP":
                    {
                        // The person's company part (CoGrp, CoNo) uses the same relation fields 7
                        // and 8 as a company, and its person part (PeGrp, PeNo) uses 9 and 10.
                        var bo = Services.From(uid).Select(PersonFieldIds.CoGrp, PersonFieldIds.CoNo, PersonFieldIds.PeGrp, PersonFieldIds.PeNo)
                            .Execute();
                        return Filter.And(
                            Filter.Equals(7, bo.Get(PersonFieldIds.CoGrp)),
                            Filter.Equals(8, bo.Get(PersonFieldIds.CoNo)),
                            Filter.Equals(9, bo.Get(PersonFieldIds.PeGrp)),
                            Filter.Equals(10, bo.Get(PersonFieldIds.PeNo)));
                    }
                case "PE":
                    {
                        var bo = Services.From(uid).Select(0, 1)
                            .Execute();
                        return Filter.And(
                            Filter.Equals(9, bo.Get(0)),
                            Filter.Equals(10, bo.Get(1)));
                    }
                default:
                    throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture,
                        "Argument 'bo' must be either a company or a person. Info area '{0}' is not supported!", uid.InfoAreaId));
            }
        }

        #endregion IRelatedBusinessObjectInfoArea Members

        #region Private Members

        /// <summary>
        /// Matches company fields 0 and 1 to relation fields 7 and 8. A relation to a person
        /// therefore also finds that person's company, because the company key sits in the same
        /// relation fields.
        /// </summary>
        private static QueryCommand ConstructRelatedCompanyQuery(IBusinessObject bo)
        {
            var command = new QueryCommand();
            command.Statement
                .From("FI")
                .Where(Filter.And(
                    Filter.Equals(0, bo.Get(7)),
                    Filter.Equals(1, bo.Get(8))));
            return command;
        }

        /// <summary>
        /// All four relation fields must match, so a relation holding only a company key finds no
        /// person unless the person's key fields hold the same values.
        /// </summary>
        private static QueryCommand ConstructRelatedPersonQuery(IBusinessObject bo)
        {
            var command = new QueryCommand();
            command.Statement
                .From("KP")
                .Where(Filter.And(
                    Filter.Equals(PersonFieldIds.CoGrp,  bo.Get(7)),
                    Filter.Equals(PersonFieldIds.CoNo,   bo.Get(8)),
                    Filter.Equals(PersonFieldIds.PeGrp,  bo.Get(9)),
                    Filter.Equals(PersonFieldIds.PeNo,   bo.Get(10))));
            return command;
        }

        /// <summary>
        /// Uses only relation fields 9 and 10, the same slots that hold the person part of a person
        /// key.
        /// </summary>
        private static QueryCommand ConstructRelatedHumanQuery(IBusinessObject bo)
        {
            var command = new QueryCommand();
            command.Statement
                .From("PE")
                .Where(Filter.And(
                    Filter.Equals(0, bo.Get(9)),
                    Filter.Equals(1, bo.Get(10))));
            return command;
        }

        #endregion
    }

    #endregion RelationsService
}
