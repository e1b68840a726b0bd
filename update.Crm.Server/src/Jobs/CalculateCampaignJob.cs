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
    [Export(Name = "TodoJob/1", Scope = "$transient")]
    internal class CalculateCampaignJob : TodoJobBase
    {
        protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
        {
            // The first parameter is the record ID of the campaign execution plan.
            // If the record ID is not specified the campaign of the executing user will be calculated.
            var calculateCampaignRequest = new CalculateCampaignRequest { OnBehalfOfRepId = request.OnBehalfOfRepId };
            string[] parameters = request.Parameters;
            // Both a missing parameter and an empty first parameter leave RecordId unset.
            if (parameters.Length > 0 && !String.IsNullOrEmpty(parameters[0]))
            {
                calculateCampaignRequest.RecordId = TodoJobTools.ParseRecordId(services, "CM", parameters[0]).RecordId.ToInt64();
            }

            ISession session = services.Get<ISession>();
            session.CampaignManagement.CalculateCampaign(calculateCampaignRequest);

            // Success is reported whenever CalculateCampaign returns without throwing.
            return new TodoExecutionResponse { Success = true, Message = session.LoadString(18115) };
        }
    }
}
