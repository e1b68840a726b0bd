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
    [Export(Name = "TodoJob/2", Scope = "$transient")]
    internal class CalculateActivityJob : TodoJobBase
    {
        protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
        {
            // the first parameter is the record ID of the campaign execution plan
            string[] parameters = request.Parameters;
            // Only an empty array is rejected here; an empty first parameter still goes to
            // ParseRecordId.
            if (parameters.Length == 0)
                throw new InvalidOperationException("Failed to calculate activity! Missing record id parameter.");
            // RecordId.ToInt64 turns the parsed id into the numeric form that the request expects.
            RecordUid recordUid = TodoJobTools.ParseRecordId(services, "AK", parameters[0]);

            // process request
            var calculateActivityRequest = new CalculateActivityRequest
            {
                OnBehalfOfRepId = request.OnBehalfOfRepId,
                RecordId = recordUid.RecordId.ToInt64()
            };

            ISession session = services.Get<ISession>();
            session.CampaignManagement.CalculateActivity(calculateActivityRequest);

            // Success is always reported when CalculateActivity returns; any failure surfaces only
            // as an exception.
            return new TodoExecutionResponse { Success = true, Message = session.LoadString(18116) };
        }
    }
}
