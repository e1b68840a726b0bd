using update.Crm.Contracts;
using update.Mobile.Models;

namespace update.Mobile.Services
{
    /// <summary>
    /// Implements a service which gets lists of recently used records.
    /// </summary>
    public interface IRecentlyUsedService
    {
        /// <summary>
        /// Creates a list of recently used records.
        /// </summary>
        /// <param name="options">Options by which a record is created.</param>
        /// <returns>A new instance of the model which contains recently used records.</returns>
        RecentlyUsed Get(RecentlyUsedRecordsOptions options);

        /// <summary>
        /// Sets the specified record on the top of recently used records list.
        /// </summary>
        void UseRecord(RecordUid uid);
    }
}
