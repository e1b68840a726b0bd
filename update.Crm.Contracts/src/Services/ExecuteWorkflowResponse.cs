using System.Collections.Generic;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Result of the execution of a Workflow
	/// </summary>
	public class ExecuteWorkflowResponse
	{
		/// <summary>
		/// Records the workflow changed.
		/// </summary>
		public IList<ExecuteWorkflowRecord> ChangedRecords { get; set; }

		/// <summary>
		/// Messages produced during execution.
		/// </summary>
		public IList<WorkflowMessage> Messages { get; set; }

		/// <summary>
		/// Parameters as returned after execution.
		/// </summary>
		public IList<ExecuteParameter> Parameters { get; set; }
	}
}
