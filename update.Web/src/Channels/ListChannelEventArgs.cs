/*
 * Event data that carries a list request's options and a query result set.
 */
using System;
using update.Crm.Contracts.Data;

namespace update.Web.Channels
{
    public class ListChannelEventArgs : EventArgs
    {
        public ListChannel.GetListOptions Options { get; set; }

        public IQueryResultSet Results { get; set; }
    }
}
