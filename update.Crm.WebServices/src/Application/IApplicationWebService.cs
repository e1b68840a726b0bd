/*
 * Defines the WCF contract that ApplicationWebService implements. Every operation may return a
 * CrmFault, and LanguageCode and LanguageUid are registered as known types so values of those
 * types can be serialized in responses. Only ValidateSetup takes no session id.
 */
using System.Collections.Generic;
using System.ServiceModel;
using update.Lib.Contracts;

namespace update.Crm.WebServices.Application
{
	[ServiceContract(Namespace = "http://schema.vendor.example/crm/services/operations")]
	[ServiceKnownType(typeof(LanguageCode))]
	[ServiceKnownType(typeof(LanguageUid))]
	public interface IApplicationWebService
	{
		[OperationContract]
		[FaultContract(typeof(Crm.Contracts.Exceptions.CrmFault))]
		GetVersionResponse GetVersion(string sessionId);

		[OperationContract]
		[FaultContract(typeof(Crm.Contracts.Exceptions.CrmFault))]
		IList<SetupIssue> ValidateSetup();

		[OperationContract]
		[FaultContract(typeof(Crm.Contracts.Exceptions.CrmFault))]
		MaintenanceInfo GetMaintenanceInfo(string sessionId);
	}
}
