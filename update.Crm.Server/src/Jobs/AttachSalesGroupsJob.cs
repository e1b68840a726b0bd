using update.Crm.Core.Contracts;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs {
  [Export(Name = "TodoJob/5", Scope = "$transient")]
  class AttachSalesGroupsJob: TodoJobBase  {
    /// <summary>
    /// The locator passed in is ignored; the session is taken from the inherited Services property.
    /// </summary>
    protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request) {

      var session = Services.Get<ISession>();
      session.Sales.AttachSalesGroups();

      // The message text comes from string resource 18119.
      return new TodoExecutionResponse {
        Success = true, 
        Message = session.LoadString(18119)
      };
    }
  }
}
