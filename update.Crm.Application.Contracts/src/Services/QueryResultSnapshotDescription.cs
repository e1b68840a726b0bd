/*
 * Metadata for a saved query result snapshot: name, privacy flag, user, creation and write times
 * and result count.
 */
namespace update.Crm.Contracts.Services
{
    using System;

    public class QueryResultSnapshotDescription
    {
        public QueryResultSnapshotDescription()
        {
            // Uid starts as RecordUid.Invalid rather than the type's default value.
            this.Uid = RecordUid.Invalid;
        }

        public string Name { get; set; }

        public bool Private { get; set; }

        public RecordUid Uid { get; set; }

        public DateTime CreationTime { get; set; }

        public DateTime LastWriteTime { get; set; }

        public string User { get; set; }

        public int NumberOfResults { get; set; }
    }
}
