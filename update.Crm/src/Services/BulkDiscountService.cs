/*
 * Looks up bulk discounts for a business object. It uses the session service of the object's info
 * area as a discount factory, then passes the base info area index and the object's field values
 * to it.
 */
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;

namespace update.Crm.Services {
	
	#region Using Directives

	using update.Lib.Extensions;
	using update.Crm.Extensions;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Core.Contracts;

	#endregion

	[Export(typeof(IBulkDiscountService), Scope = "update/Application/CrmBase")]
	internal sealed class BulkDiscountService : IBulkDiscountService {
		#region Implementation of IBulkDiscountService

		public BulkDiscountInfos GetBulkDiscounts(IBusinessObject bo) {
			IInfoAreaService infoAreaService = bo.InfoArea;

			// The session is used only if it also implements IBulkDiscountFactory. Otherwise the
			// method returns null rather than an empty result, so callers must check for null.
			var factory = infoAreaService.Services.Get<ISession>() as IBulkDiscountFactory;
			if(factory == null)
				return null;

			return factory.CreateBulkDiscount(infoAreaService.Schema.BaseInfoAreaIndex(), bo.ToFieldAndValues()).GetBulkDiscountInfos();
		}

		#endregion
	}
}
