using update.Crm.Core.Contracts;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Server.Jobs {
  [Export(Name = "TodoJob/16", Scope = "$transient")]
  class BatchDeleteNoComJob : TodoJobBase {

    #region TodoJobBase

    protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request) {
      // Besides the rep id, NoCommunication is the only option set on the request.
      var operation = new BatchUpdateRequest {
        OnBehalfOfRepId = request.OnBehalfOfRepId,
        NoCommunication=true
      };
      return this.BatchDeleteJob(services, request, operation);

    }

    #endregion

  }
}
