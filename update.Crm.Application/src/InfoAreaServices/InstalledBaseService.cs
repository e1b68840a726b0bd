/*
 * Provides the "IB" info area service and a "KM" service that adds nothing beyond its base class.
 * For "IB", FindRelated lists records of a requested info area reached through partner role
 * records linked to the given record. ReadRelatedBusinessObject reuses FindRelated to return a
 * single related record. The one-argument constructors bind each service to its own info area id.
 */
using update.Lib;
using update.Lib.Contracts;
using update.Crm.Contracts;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Schema;
using update.Lib.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace update.Crm.InfoAreaServices
{
    /// <summary>
    /// Custom service implementation for the installed base info area &quot;IB&quot;. 
    /// </summary>
    [InfoAreaService("IB")]
    public class InstalledBaseService : InfoAreaServiceBase, IRelatedBusinessObjectInfoArea
    {
        #region Constructors

        public InstalledBaseService(IServiceLocator service, string infoAreaId)
            : base(service, infoAreaId)
        {}

        public InstalledBaseService(IServiceLocator service)
            : this(service, "IB")
        {}

        #endregion Constructors

        #region IRelatedBusinessObjectInfoArea Members

        /// <inheritdoc />
        public ICollection<IBusinessObject> FindRelated(IBusinessObject bo, FindRelatedOptions options)
        {
            Requires.NotNull(bo, "bo");

            // The record must already have a valid UID, because it becomes the link that restricts
            // the query.
            var recordUid = bo.Uid;
            if (!recordUid.IsValid)
                throw new InvalidOperationException("A valid record uid must be set on the business object in order " + 
                    "to used method 'FindRelated'.");

            var infoAreaId = InfoAreaIds.PartnerRole;
            var query      = new QueryCommand
            {
                CatalogValueEncoding = options.CatalogValueEncoding,
                MaxRows              = options.MaxRows,
                SkipRows             = options.SkipRows,
                Links                = new[] { bo.AsLink() },
            };

            // The query starts from partner role records linked to bo, adds the requested info
            // area under the alias "related" and selects only the requested output fields there.
            // Paging and catalog encoding come straight from options.
            query.Statement
                .From(infoAreaId)
                .With(options.InfoAreaId)
                .As("related")
                .Select(options.OutputFields);

            var resultSet      = query.Execute(Services);
            // The view exposes only the "related" part of each row, so callers get the related
            // records rather than the partner role rows.
            var contactPersons = new ResultSetListView(resultSet, "related");
            return contactPersons;
        }

        /// <inheritdoc />
        public IBusinessObject ReadRelatedBusinessObject(RecordId recordId, FindRelatedOptions options)
        {
            // A new business object of this info area with the given record id serves as the
            // anchor. Only the first related record is returned, or null when there is none.
            return FindRelated(new BusinessObject(this, recordId), options).FirstOrDefault();
        }

        #endregion IRelatedBusinessObjectInfoArea Members
    }

    /// <summary>
    /// Custom service implementation for the tickets (support) info area &quot;KM&quot;. 
    /// </summary>
    [InfoAreaService("KM")]
    public class TicketsService : InfoAreaServiceBase
    {
        #region Constructors

        public TicketsService(IServiceLocator service, string infoAreaId)
            : base(service, infoAreaId)
        {}

        public TicketsService(IServiceLocator service)
            : this(service, "KM")
        {}

        #endregion Constructors
    }
}
