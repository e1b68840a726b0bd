/*
 * Pairs a record id with a flag telling whether the write was an update.
 */
namespace update.Crm.Contracts.Services
{
	public class FormatWriteResult
	{
		public RecordId RecordId { get; set; }
		public bool IsUpdate { get; set; }
	}
}
