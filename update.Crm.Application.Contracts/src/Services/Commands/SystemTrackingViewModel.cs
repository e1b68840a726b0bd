/*
 * View model for system tracking: query result sets of active system locks and active processes,
 * plus a list of active users.
 */
using System.Collections.Generic;
using update.Crm.Contracts.Data;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services.Commands
{
    public class SystemTrackingViewModel
    {
        #region Properties
        public IQueryResultSet ActiveSystemLocks { get; set; }
        public IQueryResultSet ActiveProcesses { get; set; }
        public IList<ActiveUser> ActiveUsers { get; set; }
        #endregion
    }
}
