/*
 * Calculates the evaluation of accommodation through the session's event management, starting from
 * an optional date in the first parameter, and returns a localized message.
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
    [Export(Name = "TodoJob/10", Scope = "$transient")]
    internal class CalculateEvaluationOfAccommodationJob : TodoJobBase
    {
        protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
        {
            // DateTime.MinValue means no start date, and it is sent when the first parameter is
            // missing or empty.
            DateTime start = DateTime.MinValue;
            if (request.Parameters.Length > 0 && !string.IsNullOrEmpty(request.Parameters[0]))
            {
                start = TodoJobTools.ParseDate(request.Parameters[0]);
            }

            var calculateRequest = new CalculateEventRequest
            {
                OnBehalfOfRepId = request.OnBehalfOfRepId,
                Start = start
            };

            ISession session = services.Get<ISession>();
            session.EventManagement.CalculateEvaluationOfAccommodation(calculateRequest);

            // Success is reported whenever the calculation returns without throwing.
            return new TodoExecutionResponse { Success = true, Message = session.LoadString(32100) };
        }
    }
}
