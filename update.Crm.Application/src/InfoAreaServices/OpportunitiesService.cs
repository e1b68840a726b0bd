/*
 * Lets the Y1 info area find records related to a given record through links via the Y2 info area,
 * handing the search to InfoAreaTools.FindLinkedVia.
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
	using update.Lib.Contracts.Annotations;
	using update.Lib.Contracts.Services;

	[InfoAreaService("Y1")]
	public class OpportunitiesService : InfoAreaServiceBase, IRelatedBusinessObjectInfoArea
	{
		public OpportunitiesService([NotNull] IServiceLocator service, string infoAreaId)
			: base(service, infoAreaId)
		{

		}

		public OpportunitiesService([NotNull] IServiceLocator service)
			: this(service, "Y1")
		{

		}

		#region IRelatedBusinessObjectInfoArea Members

		public ICollection<IBusinessObject> FindRelated(IBusinessObject bo, FindRelatedOptions options)
		{
			return InfoAreaTools.FindLinkedVia(Services, bo.Uid, "Y2", options);
		}

		public IBusinessObject ReadRelatedBusinessObject(RecordId recordId, FindRelatedOptions options)
		{
			// Wraps the bare record ID in a BusinessObject of this info area so FindRelated has a
			// Uid to search from; only the first related record is returned, or null when none is
			// found.
			var bo = new BusinessObject(this, recordId);
			ICollection<IBusinessObject> siblings = FindRelated(bo, options);
			return siblings.FirstOrDefault();
		}

		#endregion
	}
}
