/*
 * Lets the KM info area find records related to a given record through links via the PartnerRole
 * info area, handing the search to InfoAreaTools.FindLinkedVia.
 */
namespace update.Crm.InfoAreaServices
{
	using System.Collections.Generic;
	using System.Linq;
	using update.Crm.Contracts;
	using update.Crm.BusinessObjects;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Contracts.Services;
    using update.Crm.Schema;
	using update.Lib;
	using update.Lib.Contracts.Annotations;
	using update.Lib.Contracts.Services;

	[InfoAreaService("KM")]
	public class ProblemResolutionsService : InfoAreaServiceBase, IRelatedBusinessObjectInfoArea
	{
		public ProblemResolutionsService([NotNull] IServiceLocator service, string infoAreaId)
			: base(service, infoAreaId)
		{

		}

		public ProblemResolutionsService([NotNull] IServiceLocator service)
			: this(service, "KM")
		{

		}
		
		#region IRelatedBusinessObjectInfoArea Members

		public ICollection<IBusinessObject> FindRelated(IBusinessObject bo, FindRelatedOptions options)
		{
			// A null record is rejected before its Uid is read.
			Requires.NotNull(bo, nameof(bo));
			ICollection<IBusinessObject> siblingBo = InfoAreaTools.FindLinkedVia(Services, bo.Uid, InfoAreaIds.PartnerRole, options);
			return siblingBo;
		}

		public IBusinessObject ReadRelatedBusinessObject(RecordId recordId, FindRelatedOptions options)
		{
			// Builds a BusinessObject in this info area from the record ID so FindRelated can
			// search from its Uid. The first related record is returned, or null when the search
			// yields none.
			var bo = new BusinessObject(this, recordId);
			ICollection<IBusinessObject> siblings = FindRelated(bo, options);
			return siblings.FirstOrDefault();
		}

		#endregion
	}
}
