using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Core.Contracts;
using update.Crm.Server.TodoJobs;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using ISession = update.Crm.Core.Contracts.ISession;
namespace update.Crm.Server.Jobs
{
    [Export(Name = "TodoJob/1000", Scope = "$transient")]
    internal class WorkflowExecuteJob : TodoJobBase
    {
        protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
        {
            var todo = request.Todo;
            string wfName = todo.Get(21);
            // The session is fetched before the try block so the catch block can still load its
            // failure text.
            var session = services.Get<ISession>();
            try
            {
                var result = session.Workflows.Execute(todo.RecordId.ToInt64());
                var message = StringTools.sprintf(session.LoadString(31800), wfName);
                if (result.Messages != null)
                {
                    // Message texts are joined with newlines and appended straight after the
                    // header; when Messages is null only the header is returned.
                    message += result.Messages.Select(m => m.Text).Join("\n");
                }
                return new TodoExecutionResponse
                {
                    Success = true,
                    Message = message
                };
            } catch (CoreException e) {
                Log.Current.Error(LogFacilities.Workflows, 
                    string.Format(CultureInfo.InvariantCulture, "Failed to executed workflow '{0}'!", wfName), e);
                var message = StringTools.sprintf(session.LoadString(31801), 
                    wfName, e.ErrorCode.ToString(CultureInfo.CurrentCulture));
                return new TodoExecutionResponse
                {
                    Success = false,
                    Message = message
                };
            }
        }
    }
}
