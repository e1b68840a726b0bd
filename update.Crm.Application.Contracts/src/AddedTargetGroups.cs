/*
 * Carries record uids split into those newly added and those that already existed.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts
{
	public class AddedTargetGroups
	{
		public IEnumerable<RecordUid> AddedUids { get; set; }

		public IEnumerable<RecordUid> ExistingUids { get; set; }
    }
}
