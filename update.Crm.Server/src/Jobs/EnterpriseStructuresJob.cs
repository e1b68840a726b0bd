/*
 * Runs an enterprise-structures update as a to-do job. It turns parameter keywords into four
 * boolean flags on a request and reports the session service's result as the job's success.
 */
using System;
using update.Crm.Core.Contracts;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs
{
	[Export(Scope = "$transient", Name = "TodoJob/19")]
	internal class EnterpriseStructuresJob : TodoJobBase
	{
		protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
		{
			EnterpriseStructuresRequest updateRequest = new EnterpriseStructuresRequest();

			// With no parameters, all four flags keep the request's default values.
			if (request.Parameters.Length > 0)
			{
				// Each flag is set when any parameter equals its keyword, ignoring case, at any
				// position. For example, {"Force", "timestamp"} sets Force and Timestamp and
				// leaves the other two false; unknown words are ignored.
				updateRequest.ArticleStructure = Array.Exists(request.Parameters, s => s.Equals(
					"articleStructure", StringComparison.OrdinalIgnoreCase));

				updateRequest.Force = Array.Exists(request.Parameters, s => s.Equals(
					"force", StringComparison.OrdinalIgnoreCase));

				updateRequest.HighLevelUpdate = Array.Exists(request.Parameters, s => s.Equals(
					"highlevelupdate", StringComparison.OrdinalIgnoreCase));

				updateRequest.Timestamp = Array.Exists(request.Parameters, s => s.Equals(
					"timestamp", StringComparison.OrdinalIgnoreCase));
			}

			EnterpriseStructuresResponse response = services.Get<ISession>().EnterpriseStructures.Execute(updateRequest);
			return new TodoExecutionResponse { Success = response.Result };
		}
	}
}
