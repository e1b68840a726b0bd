/*
 * One entry of ExecuteWorkflowResponse.ChangedRecords, pairing a record uid with an AccessMode.
 */
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services
{
	public class ExecuteWorkflowRecord
	{
		public RecordUid Uid { get; set; }

		public AccessMode AccessMode { get; set; }
	}
}
