using update.Crm.Contracts.Data;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Class for transporting results and messages from the Workflow service to its caller
	/// </summary>
	public class WorkflowMessage : Message
	{
	}
}
