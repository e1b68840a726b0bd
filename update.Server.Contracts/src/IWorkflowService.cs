namespace update.Server.Contracts
{
	using System.Activities;
	using System.Collections.Generic;

	using update.Lib.Contracts.Annotations;

	/// <summary>
	/// The WorkflowService interface.
	/// </summary>
	public interface IWorkflowService
	{
		/// <summary>
		/// Get workflow by name.
		/// </summary>
		/// <param name="workflowName">
		/// The workflow Name.
		/// </param>
		/// <returns>
		/// The <see cref="Activity"/>.
		///    Workflow definition.
		/// </returns>
		[NotNull]
		Activity GetWorkflow([NotNull] string workflowName);

		/// <summary>
		/// The execute.
		/// </summary>
		/// <param name="workflow">
		/// The workflow.
		/// </param>
		/// <param name="inputs">
		/// The inputs.
		/// </param>
		/// <returns>
		/// The <see cref="IDictionary"/>.
		/// </returns>
		IDictionary<string, object> Execute([NotNull] Activity workflow, IDictionary<string, object> inputs);
	}
}
