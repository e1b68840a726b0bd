/*
 * Maps a rep descriptor to a record uid in info area "ID", keyed by RepId.
 */
using update.Crm.Contracts;
using update.Crm.Schema;

namespace update.Crm.Extensions
{
	public static class RepDescriptorBaseExtension
	{
		public static RecordUid GetRecordUid(this IRepDescriptorBase descriptor)
		{
			return RecordUid.From("ID", RecordId.FromInt64(descriptor.RepId));
		}
	}
}
