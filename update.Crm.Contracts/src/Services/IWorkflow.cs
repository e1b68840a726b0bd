using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Executes a workflow request; neither the request nor the response may be null.
	/// </summary>
	public interface IWorkflow
	{
		[NotNull]
		ExecuteWorkflowResponse Execute([NotNull] ExecuteWorkflowRequest request);
	}
}
