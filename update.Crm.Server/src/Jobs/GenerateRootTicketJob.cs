/*
 * Runs to-do jobs of execution type 18 by passing the first parameter, when present, as the info
 * area id to the session's ticket service to generate a root ticket, and reports success once that
 * call returns.
 */
using update.Crm.Core.Contracts;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs
{
	[Export(Scope = "$transient", Name = "TodoJob/18")]
	internal class GenerateRootTicketJob : TodoJobBase
	{
		protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
		{
			ExecuteTicketComputeRequest ticketComputeRequest = new ExecuteTicketComputeRequest();

			string[] parameters = request.Parameters;
			if (parameters != null)
			{
				// Any further parameters are ignored; with none, InfoAreaId keeps the request's
				// default.
				if (parameters.Length > 0) ticketComputeRequest.InfoAreaId = request.Parameters[0];
			}

			IServiceLocator servicesLocator = services;
			ISession session = servicesLocator.Get<ISession>();
			session.Ticket.GenerateRootTicket(ticketComputeRequest);

			return new TodoExecutionResponse { Success = true };
		}
	}
}
