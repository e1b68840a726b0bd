/*
 * Offer service that reports OfferFieldIds.RepID as its rep field and finds records linked to an
 * offer through the PartnerRole info area.
 */
namespace update.Crm.InfoAreaServices
{
	using update.Crm.BusinessObjects;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Schema;
    using System.Linq;
    using System.Collections.Generic;
    using update.Lib;

    [InfoAreaService(InfoAreaIds.Offers)]
	public class OffersServices : InfoAreaServiceBase, IAssignedToRep, IRelatedBusinessObjectInfoArea
	{
		#region Constructors

        public OffersServices(update.Lib.Contracts.Services.IServiceLocator service, string infoAreaId)
			:
			base(service, infoAreaId)
		{
		}
        public OffersServices(update.Lib.Contracts.Services.IServiceLocator service)
			:
			this(service, InfoAreaIds.Offers)
		{
		}

		#endregion

		#region Implementation of IAssignedToRep

		public virtual int RepFieldId
		{
			get { return OfferFieldIds.RepID; }
		}

		#endregion

		#region Implementation of IRelatedBusinessObjectInfoArea

		public ICollection<IBusinessObject> FindRelated(IBusinessObject bo, FindRelatedOptions options)
		{
            // A null bo is rejected here, before its Uid is read. The lookup itself is
            // InfoAreaTools.FindLinkedVia with PartnerRole as the linking info area.
            Requires.NotNull(bo, "bo");

            return InfoAreaTools.FindLinkedVia(this.Services, bo.Uid, InfoAreaIds.PartnerRole, options);
		}

		/// <summary>
		/// Builds a BusinessObject for recordId and returns the first related record, or null when
		/// FindRelated finds none.
		/// </summary>
		public IBusinessObject ReadRelatedBusinessObject(Contracts.RecordId recordId, FindRelatedOptions options)
		{
			return FindRelated(new BusinessObject(this, recordId), options).FirstOrDefault();
		}

		#endregion
	}
}
