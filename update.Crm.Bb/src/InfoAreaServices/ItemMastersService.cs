using System.Collections.Generic;
using System.Linq;

using update.Crm.Collections;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.InfoAreaServices;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;


namespace update.Crm.Bb.InfoAreaServices
{
	// ----------------------------------------------------------------------------------
	// Info area service for info area "AR" (Item Masters).
	// Clients can use this info area service to Create/Read/Write/Delete records in
	// info area "AR", which is inherited from InfoAreaServiceBase.
	// Furthermore this info area service provides an implementation of
	// IRelatedBusinessObjectInfoArea (FindRelated and ReadRelatedBusinessObject),
	// finding records linked via info area "OB".
	[InfoAreaService("AR")]
	public class ItemMastersService : InfoAreaServiceBase, IRelatedBusinessObjectInfoArea
	{
		// ------------------------------------------------------------------------------
		public ItemMastersService(IServiceLocator service, string infoAreaId) : base(service, infoAreaId)
		{
		}

		// ------------------------------------------------------------------------------
		/// <CodeAnalysis Message="This type implements the default constructor because this is the behavior required by the appFramwork." Rule="ReviewUnusedParameters" Category="Microsoft.Design"/>
		public ItemMastersService(IServiceLocator service) : this(service, "AR")
		{
		}

		// ------------------------------------------------------------------------------
		/// <summary>
		/// See <see cref="IRelatedBusinessObjectInfoArea" />.
		/// </summary>
		public ICollection<IBusinessObject> FindRelated(IBusinessObject bo, FindRelatedOptions options)
		{
			// Related records are those linked through info area "OB", not direct links from "AR".
			return InfoAreaTools.FindLinkedVia(Services, bo.Uid, "OB", options);
		}

		// ------------------------------------------------------------------------------
		/// <summary>
		/// See <see cref="IRelatedBusinessObjectInfoArea" />.
		/// </summary>
		public IBusinessObject ReadRelatedBusinessObject(RecordId recordId, FindRelatedOptions options)
		{
			// Wraps the id in a temporary object only to get its uid; returns the first match, or
			// null when nothing is related.
			return FindRelated(new BusinessObject(this, recordId), options).FirstOrDefault();
		}


	}
}
