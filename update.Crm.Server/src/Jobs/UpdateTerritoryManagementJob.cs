/*
 * Updates territory management for the info areas given as parameters, refusing to run when there
 * are none, and returns a localized message.
 */
using System;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs
{
    [Export(Name = "TodoJob/12", Scope = "$transient")]
    internal class UpdateTerritoryManagementJob : TodoJobBase
    {
        protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
        {
            // setup request
            var calculateRequest = new UpdateTerritoryManagementRequest { InfoAreaIds = request.Parameters, OnBehalfOfRepId = request.OnBehalfOfRepId };
            // The parameter array becomes InfoAreaIds directly, so an empty array stops the job
            // before any session call is made.
            if (calculateRequest.InfoAreaIds.Length == 0)
                throw new InvalidOperationException("Failed to update territory management! No info areas where specified.");

            // call service
            var session = services.Get<ISession>();
            session.Sales.UpdateTerritoryManagement(calculateRequest);

            //return message
            return new TodoExecutionResponse { Success = true, Message = session.LoadString(32155) };
        }
    }
}
