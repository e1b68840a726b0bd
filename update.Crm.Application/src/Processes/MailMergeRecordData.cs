/*
 * Carries one record's mail merge data: its uid, the merge fields to fill, and extra values keyed
 * by name.
 */
using System.Collections.Generic;

using update.Crm.Contracts;
using update.Crm.Core.Contracts;

namespace update.Crm.Processes {
	public class MailMergeRecordData {
		public RecordUid Uid { get; set; }
		public MailMergeField[] MergeFields { get; set; }
		public IDictionary<string, string> AdditionalValues { get; set; }
	} // class MailMergeRecordData
} // namespace update.Crm.Processes
