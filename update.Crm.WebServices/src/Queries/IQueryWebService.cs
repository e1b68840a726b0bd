/*
 * Declares the WCF operations for running queries, reading stored statements by name and listing
 * saved queries. Each one takes the session id first, then a request object, and may return a
 * CrmFault. Unlike the other contracts, it registers no extra known types.
 */
using System.ServiceModel;

namespace update.Crm.WebServices.Queries
{
	[ServiceContract(Namespace = "http://schema.vendor.example/crm/services/operations")]
	public interface IQueryWebService
	{
		[OperationContract]
		[FaultContract(typeof(Crm.Contracts.Exceptions.CrmFault))]
		ExecuteResponse Execute(string sessionId, ExecuteRequest request);

		[OperationContract]
		[FaultContract(typeof(Crm.Contracts.Exceptions.CrmFault))]
		ExecuteByStatementResponse ExecuteByStatement(string sessionId, ExecuteByStatementRequest request);

		/// <summary>
		/// ExecuteByName returns the same response type as ExecuteByStatement, so clients can
		/// handle both results with one type.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(Crm.Contracts.Exceptions.CrmFault))]
		ExecuteByStatementResponse ExecuteByName(string sessionId, ExecuteByNameRequest request);

		[OperationContract]
		[FaultContract(typeof(Crm.Contracts.Exceptions.CrmFault))]
		GetStatementResponse GetStatementByName(string sessionId, GetStatementByNameRequest request);

		[OperationContract]
		[FaultContract(typeof(Crm.Contracts.Exceptions.CrmFault))]
		GetSavedQueriesListResponse GetSavedQueriesList(string sessionId, GetSavedQueriesListRequest request);
	}
}
