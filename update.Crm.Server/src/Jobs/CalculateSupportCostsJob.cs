/*
 * Calculates support costs through the session's service management. Up to four optional
 * positional parameters set the company record, the date range and the currency.
 */
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs
{
    [Export(Name = "TodoJob/0", Scope = "$transient")]
    internal class CalculateSupportCostsJob : TodoJobBase
    {
        protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
        {
            string[] parameters = request.Parameters;
            var calculateRequest = new CalculateSupportCostsRequest { OnBehalfOfRepId = request.OnBehalfOfRepId };

            // The parameters are positional. A missing or empty one leaves its property at the
            // request default, so for example "", "2020" sets only From.
            if (parameters.Length > 0 && !string.IsNullOrEmpty(parameters[0]))
                calculateRequest.CompanyRecordId = TodoJobTools.ParseRecordId(services, "FI", parameters[0]).RecordId.ToInt64();
            if (parameters.Length > 1 && !string.IsNullOrEmpty(parameters[1]))
                calculateRequest.From = TodoJobTools.ParseDateOrYear(parameters[1]);
            if (parameters.Length > 2 && !string.IsNullOrEmpty(parameters[2]))
                calculateRequest.To = TodoJobTools.ParseDateOrYear(parameters[2]);
            if (parameters.Length > 3 && !string.IsNullOrEmpty(parameters[3]))
                calculateRequest.Currency = TodoJobTools.ParseCatalog(services, parameters[3]);

            ISession session = services.Get<ISession>();
            session.ServiceManagement.CalculateSupportCosts(calculateRequest);

            // Success is reported whenever CalculateSupportCosts returns.
            return new TodoExecutionResponse { Success = true, Message = session.LoadString(18114) };
        }
    }
}
