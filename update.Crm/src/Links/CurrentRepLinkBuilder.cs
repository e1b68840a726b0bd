using System;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.Contracts;
using update.Lib.Extensions;

namespace update.Crm.Links {

    /// <summary>
    /// Reading link builder that returns the current representative.
    /// </summary>
    [Export(Name = "Link/*/$CurrentRep")]
    class CurrentRepLinkBuilder : IReadLinkBuilder {

        private const string RepresentativesInfoAreaId = "ID";
        private const int RepIdFieldId = 0;

        /// <summary>
        /// Reads the record id of a link.
        /// </summary>
        /// <param name="infoArea">The info area of the link.</param>
        /// <param name="link">The link to read.</param>
        /// <returns>The record id for the given link, if a link could be resolved, <see cref="RecordUid.Invalid"/> otherwise.</returns>
        RecordUid IReadLinkBuilder.ReadLink(IInfoAreaService infoArea, IBusinessObjectLink link) {
            // The lookup ignores the link and its info area's records; only the session user
            // decides the result, which is why the builder is exported for every info area.
            ICrmPrincipalBase principal = infoArea.Services.Get<ICrmBaseSession>().User;
            // No signed-in user gives Invalid rather than an exception.
            if (principal == null) {
                return RecordUid.Invalid;
            }
            // The representative is found in info area ID by matching field 0 against the user's
            // RepId.
            FilterLeafNode filter = Filter.Equals(RepIdFieldId, Filter.Value(principal.RepId));
            IBusinessObject rep = infoArea.Services.GetInfoAreaService(RepresentativesInfoAreaId).FindFirst(filter);
            // A user with no matching representative record also gives Invalid.
            if (rep == null) {
                return RecordUid.Invalid;
            }
            return rep.Uid;
        }
    }
}
