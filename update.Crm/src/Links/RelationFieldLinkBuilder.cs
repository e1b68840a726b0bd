using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Links {
    /// <summary>
    /// A link builder for the relation link.
    /// </summary>
    [Export(Name = "Link/PB/$Link")]
    class RelationFieldLinkBuilder : ILinkFieldBuilder {

        /// <summary>
        /// Info area ids are compared with == in this class, so they are case-sensitive; a link
        /// from any other info area sets no fields at all.
        /// </summary>
        private const string CompanyInfoAreaId = "FI";
        private const string PersonInfoAreaId = "KP";
        private const int RelationLinkId = 0;
        private const int CompanyCoGrpFieldId = 0;
        private const int CompanyCoNoFieldId = 1;
        private const int CoGrpFieldId = 0;
        private const int CoNoFieldId = 1;
        private const int PeGrpFieldId = 2;
        private const int PeNoFieldId = 3;
        private const int LinkedCoGrpFieldId = 7;
        private const int LinkedCoNoFieldId = 8;
        private const int LinkedPeGrpFieldId = 9;
        private const int LinkedPeNoFieldId = 10;

        /// <summary>
        /// Sets the additional link fields.
        /// </summary>
        /// <param name="service">The info area.</param>
        /// <param name="link">The link.</param>
        /// <param name="target">The link target.</param>
        void ILinkFieldBuilder.SetLinkFields(IInfoAreaService service, IBusinessObjectLink link, IBusinessObject target) {
            // Only the service locator is used; the passed info area service is never read, so the
            // target's own info area does not affect which fields are filled.
            IServiceLocator services = service.Services;
            IBusinessObject crmPerson;
            int linkId;
            if (link.Uid.InfoAreaId == CompanyInfoAreaId) {
                // business object is from info area 'FI', read the company record
                using (ISecurityZone zone = SecurityZone.Enter(new SecurityZoneOptions() { IgnoreRights = true })) {
                    // ignore user rights for company, because we want to link to the record even if the associated contact is not readable for the user
                    crmPerson = services.GetInfoAreaService(CompanyInfoAreaId).Read(link.Uid.RecordId, CompanyCoGrpFieldId, CompanyCoNoFieldId);
                }
                // A company that does not exist even with rights ignored leaves the target
                // untouched instead of throwing.
                if (crmPerson == null) {
                    return;
                }

                // A link name whose id parses to 0 fills the primary company key fields 0 and 1;
                // any other name, including one that does not parse, fills the linked company
                // fields 7 and 8.
                if (LinkTools.TryParseLinkId(link.LinkName, out linkId) && linkId == RelationLinkId) {
                    target.Set(CoGrpFieldId, crmPerson.Get(CompanyCoGrpFieldId));
                    target.Set(CoNoFieldId, crmPerson.Get(CompanyCoNoFieldId));
                } else {
                    // Point to the company record
                    target.Set(LinkedCoGrpFieldId, crmPerson.Get(CompanyCoGrpFieldId));
                    target.Set(LinkedCoNoFieldId, crmPerson.Get(CompanyCoNoFieldId));
                }
                // Returning here keeps a company link from also falling into the person branch
                // below.
                return;
            }

            if (link.Uid.InfoAreaId == PersonInfoAreaId) {
                // Business object is from info area 'KP', read the person record
                using (ISecurityZone zone = SecurityZone.Enter(new SecurityZoneOptions() { IgnoreRights = true })) {
                    // ignore user rights for person, because we want to link to the record even if the associated contact is not readable for the user
                    crmPerson = services.GetInfoAreaService(PersonInfoAreaId).Read(link.Uid.RecordId, PersonFieldIds.CoGrp, PersonFieldIds.CoNo, PersonFieldIds.PeGrp, PersonFieldIds.PeNo);
                }
                // A missing person leaves the target untouched, like the company case.
                if (crmPerson == null) {
                    return;
                }
                // Same rule as for companies: link id 0 writes the primary fields 0 to 3,
                // everything else writes the linked fields 7 to 10.
                if (LinkTools.TryParseLinkId(link.LinkName, out linkId) && linkId == RelationLinkId) {
                    target.Set(CoGrpFieldId, crmPerson.Get(PersonFieldIds.CoGrp));
                    target.Set(CoNoFieldId, crmPerson.Get(PersonFieldIds.CoNo));
                    // A person carries both its company key and its own key, so all four fields
                    // are copied to keep the pair consistent.
                    target.Set(PeGrpFieldId, crmPerson.Get(PersonFieldIds.PeGrp));
                    target.Set(PeNoFieldId, crmPerson.Get(PersonFieldIds.PeNo));
                } else {

                    // Point to the person record
                    target.Set(LinkedCoGrpFieldId, crmPerson.Get(PersonFieldIds.CoGrp));
                    target.Set(LinkedCoNoFieldId, crmPerson.Get(PersonFieldIds.CoNo));
                    target.Set(LinkedPeGrpFieldId, crmPerson.Get(PersonFieldIds.PeGrp));
                    target.Set(LinkedPeNoFieldId, crmPerson.Get(PersonFieldIds.PeNo));
                }

            }

        }
    }
    
}
