/*
 * One entry of a DocumentUsageCollection, holding only a record uid.
 */
namespace update.Crm.Contracts.Services
{
	public class DocumentUsage
	{
		public RecordUid Uid { get; set; }
	}
}
