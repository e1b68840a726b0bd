/*
 * Disposable contract that returns rep ids for one ticket record, or for several tickets together
 * with a limitToRepIds array.
 */
using System;
using System.Collections.Generic;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services {
    public interface IServiceManagementService : IDisposable
    {
        IList<int> GetTicketRepIds(RecordId ticketRecordId);

        IList<int> GetTicketsRepIds(IEnumerable<RecordId> ticketRecordIds, int[] limitToRepIds);
    }
}
