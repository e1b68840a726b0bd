/*
 * Event data that pairs a record-id list request's options with a query result set.
 */
using System;
using update.Crm.Contracts.Data;

namespace update.Web.Channels
{
    public class RecordIdListEventArgs : EventArgs
    {
        public RecordIdListChannel.GetRecordIdListOptions Options { get; set; }

        public IQueryResultSet Results { get; set; }
    }
}
