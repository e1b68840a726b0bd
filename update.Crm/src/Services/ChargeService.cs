/*
 * Builds charge information for a business object by having the session, when it also implements
 * IChargeFactory, create a charge from the object's base info area index and its field values.
 */
using update.Crm.BusinessObjects;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Services
{
	[Export(typeof(IChargeService), Scope = "update/Application/CrmBase")]
	sealed class ChargeService : IChargeService
	{
		public ChargeInfos GetCharges(IBusinessObject bo)
		{
			var infoArea = bo.InfoArea;
			var factory = infoArea.Services.Get<ISession>() as IChargeFactory;
			// Returns null when the session does not implement IChargeFactory.
			if (factory == null)
			{
				return null;
			}
			var charge = factory.CreateCharge(infoArea.Schema.BaseInfoAreaIndex()
				, bo.ToFieldAndValues());
			return charge.GetChargeInfos();
		}
	}
}
