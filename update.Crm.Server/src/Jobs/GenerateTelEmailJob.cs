using update.Crm.Core.Contracts;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs
{
    [Export(Name = "TodoJob/3", Scope = "$transient")]
    internal class GenerateTelEmailJob : TodoJobBase
    {
        protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
        {
            // Success is reported whenever GenerateTelEmail returns without throwing.
            ISession session = services.Get<ISession>();
            session.Telephone.GenerateTelEmail();

            return new TodoExecutionResponse { Success = true, Message = session.LoadString(18117) };
        }
    }
}
