/*
 * Runs automatic selections for the info areas given as parameters and reports whether the job is
 * still within its time window. Its export name begins with "Deactivated/".
 */
using System;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs
{
    [Export(Name = "Deactivated/TodoJob/8", Scope = "$transient")]
    internal class SelectionsExecuteAutoJob : TodoJobBase
    {
        protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
        {
            // All parameters are passed as info area ids, and an empty array is not rejected.
            var execRequest = new ExecuteAutoSelectionRequest
            {
                OnBehalfOfRepId = request.OnBehalfOfRepId,
                InfoAreaIds = request.Parameters
            };

            // execute
            ISession session = services.Get<ISession>();
            session.Selections.ExecuteAuto(execRequest);

            // check if the job has been running for long
            DateTime shouldEndTime = request.Todo.GetDateTime(11, 12);
            // The job stays in progress while the current time is before the date-time read by
            // GetDateTime(11, 12).
            bool inProgress = DateTime.Now < shouldEndTime;
                
            return new TodoExecutionResponse { Success = true, InProgress = inProgress, Message = session.LoadString(2636) };
        }
    }
}
