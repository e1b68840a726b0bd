/*
 * Declares the WCF operations for logging in, logging out and asking who the current user is, each
 * keyed by a session id passed as the first argument. Every operation may return a CrmFault, and
 * LanguageCode and LanguageUid are registered as known types.
 */
using System.ServiceModel;
using update.Lib.Contracts;

namespace update.Crm.WebServices.Authentication
{
	[ServiceContract(Namespace = "http://schema.vendor.example/crm/services/operations")]
	[ServiceKnownType(typeof(LanguageCode))]
	[ServiceKnownType(typeof(LanguageUid))]
	public interface IAuthenticationWebService
	{
		[OperationContract]
		[FaultContract(typeof(Crm.Contracts.Exceptions.CrmFault))]
		LoginResponse Login(string sessionId, LoginRequest request);

		[OperationContract]
		[FaultContract(typeof(Crm.Contracts.Exceptions.CrmFault))]
		void Logout(string sessionId);

		[OperationContract]
		[FaultContract(typeof(Crm.Contracts.Exceptions.CrmFault))]
		WhoAmIResponse WhoAmI(string sessionId);
	}
}
