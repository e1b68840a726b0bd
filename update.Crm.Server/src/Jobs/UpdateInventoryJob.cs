/*
 * Updates the inventory through the session's stock management. Up to five optional positional
 * parameters set the format record, the date range, a text and a rep.
 */
using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs
{
    [Export(Name = "TodoJob/4", Scope = "$transient")]
    internal class UpdateInventoryJob : TodoJobBase
    {
        protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
        {
            // setup request
            var calculateRequest = new UpdateInventoryRequest();

            // A missing or empty positional parameter leaves its property unset. For example, "",
            // "", "", "note" sets only Text.
            string[] parameters = request.Parameters;
            if (parameters.Length > 0 && !string.IsNullOrEmpty(parameters[0]))
                calculateRequest.FormatRecordId = TodoJobTools.ParseRecordId(services, "FT", parameters[0]).RecordId.ToInt64();
            if (parameters.Length > 1 && !string.IsNullOrEmpty(parameters[1]))
                calculateRequest.From = TodoJobTools.ParseDate(parameters[1]);
            if (parameters.Length > 2 && !string.IsNullOrEmpty(parameters[2]))
                calculateRequest.To = TodoJobTools.ParseDate(parameters[2]);
            if (parameters.Length > 3 && !string.IsNullOrEmpty(parameters[3]))
                calculateRequest.Text = parameters[3];
            if (parameters.Length > 4 && !string.IsNullOrEmpty(parameters[4]))
                calculateRequest.RepId = int.Parse(parameters[4], CultureInfo.CurrentCulture);

            // call service
            var session = services.Get<ISession>();
            session.StockManagement.UpdateInventory(calculateRequest);

            //return message
            return new TodoExecutionResponse { Success = true, Message = session.LoadString(18118) };
        }
    }
}
