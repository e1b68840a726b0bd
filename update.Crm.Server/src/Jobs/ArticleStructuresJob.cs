/*
 * Runs the article-structure part of the enterprise structures update as to-do job 20 and turns
 * its outcome into the to-do's success flag. The base class calls this Execute only after marking
 * the to-do in progress, and records the returned response on the to-do afterwards.
 */
using update.Crm.Core.Contracts;
using update.Crm.Server.TodoJobs;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs
{
    [Export(Name = "TodoJob/20", Scope = "$transient")]
    internal class ArticleStructuresJob : TodoJobBase
    {
        protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
        {
            var enterpriseStructuresRequest = new EnterpriseStructuresRequest() {ArticleStructure = true};
            // Flags are matched case-insensitively; each is false unless given.
            if (request.Parameters.Length != 0)
            {
                enterpriseStructuresRequest.Force = System.Array.Exists(request.Parameters,
                    (s) => s.Equals("force", System.StringComparison.OrdinalIgnoreCase));
                enterpriseStructuresRequest.HighLevelUpdate = System.Array.Exists(request.Parameters,
                    (s) => s.Equals("highlevelupdate", System.StringComparison.OrdinalIgnoreCase));
                enterpriseStructuresRequest.Timestamp = System.Array.Exists(request.Parameters,
                    (s) => s.Equals("timestamp", System.StringComparison.OrdinalIgnoreCase));
            }
            // Only Success is set, so the base class writes the catalog text plus the ok or error
            // text, with no message suffix.
            var result = services.Get<ISession>().EnterpriseStructures.Execute(enterpriseStructuresRequest);

            return new TodoExecutionResponse
            {
                Success = result.Result
            };
        }
    }
}
