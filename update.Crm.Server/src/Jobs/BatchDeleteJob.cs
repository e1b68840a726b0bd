using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Server.Jobs
{
    [Export(Name = "TodoJob/15", Scope = "$transient")]
    internal class BatchDeleteJob : TodoJobBase
    {
        protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
        {
            // Only OnBehalfOfRepId is set here. The BatchDeleteJob call gets the original request
            // as well, and its response is returned unchanged.
            BatchUpdateRequest updateRequest = new BatchUpdateRequest { OnBehalfOfRepId = request.OnBehalfOfRepId };
            return this.BatchDeleteJob(services, request, updateRequest);
        }
    }
}
