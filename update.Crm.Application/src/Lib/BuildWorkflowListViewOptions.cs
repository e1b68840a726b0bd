using update.Crm.Contracts.Services;
using update.Crm.Contracts.Views;

namespace update.Crm.Lib
{
	/// <summary>
	/// The options of a list built after a workflow has run: the list's options and the workflow to run first.
	/// </summary>
	public class BuildWorkflowListViewOptions : BuildListViewOptions
	{
		public ExecuteWorkflowRequest Workflow { get; set; }
	}
}
