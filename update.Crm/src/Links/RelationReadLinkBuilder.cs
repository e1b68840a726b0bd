/*
 * Resolves the links $RelatedCompany, $RelatedPerson and $RelatedHuman to the record id of a
 * related business object. ReadLink maps the link name to a target info area id (FI, KP or PE). It
 * then asks the link's info area, which must implement IRelatedBusinessObjectInfoArea, to read the
 * related object for the link's record id. An unsupported info area or link name raises
 * NotSupportedException, and a missing related object yields RecordUid.Invalid.
 */
using System;
using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Lib.Contracts;

namespace update.Crm.Links {

    /// <summary>
    /// A link builder that supports reading related business objects.
    /// </summary>
    [Export(Name = "Link/PB/$RelatedCompany")]
    [Export(Name = "Link/PB/$RelatedPerson")]
    [Export(Name = "Link/PB/$RelatedHuman")]
    class RelationReadLinkBuilder : IReadLinkBuilder {

        private const string RelatedCompanyLinkName = "$RelatedCompany";
        private const string RelatedPersonLinkName = "$RelatedPerson";
        private const string RelatedHumanLinkName = "$RelatedHuman";
        private const string CompanyInfoAreaId = "FI";
        private const string PersonInfoAreaId = "KP";
        private const string HumanInfoAreaId = "PE";

        /// <summary>
        /// Reads the record id of a link.
        /// </summary>
        /// <param name="infoArea">The info area of the link.</param>
        /// <param name="link">The link to read.</param>
        /// <returns>The record id for the given link, if a link could be resolved, <see cref="RecordUid.Invalid"/> otherwise.</returns>
        public RecordUid ReadLink(IInfoAreaService infoArea, IBusinessObjectLink link) {
            // Reading related objects is only possible through this optional interface, so the
            // as-cast gives null for info areas that lack it and that case is rejected at once.
            IRelatedBusinessObjectInfoArea service = infoArea as IRelatedBusinessObjectInfoArea;
            if (service == null) {
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Info area '{0}' does not support reading related business object.", infoArea));
            }
            // Stays null unless one of the three comparisons matches. CompareOrdinal is
            // case-sensitive, so a name such as "$relatedperson" matches nothing and is rejected
            // below.
            string relatedInfoAreaId = null;
            if (string.CompareOrdinal(link.LinkName, RelatedCompanyLinkName) == 0) {
                relatedInfoAreaId = CompanyInfoAreaId;
            }
            if (string.CompareOrdinal(link.LinkName, RelatedPersonLinkName) == 0) {
                relatedInfoAreaId = PersonInfoAreaId;
            }
            if (string.CompareOrdinal(link.LinkName, RelatedHumanLinkName) == 0) {
                relatedInfoAreaId = HumanInfoAreaId;
            }

            if (relatedInfoAreaId == null) {
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Link name '{0}' is not supported by this link builder.", link));
            }
            // FindRelatedOptions only narrows the search to the chosen info area; the source
            // record is the one named by the link's uid.
            IBusinessObject related = service.ReadRelatedBusinessObject(
                link.Uid.RecordId,
                new FindRelatedOptions() {
                    InfoAreaId = relatedInfoAreaId
                });
            return related == null ? RecordUid.Invalid : related.Uid;
        }
    }
}
