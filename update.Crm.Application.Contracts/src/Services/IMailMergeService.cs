using update.Crm.Core.Contracts;

using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Both methods take the service locator explicitly, so the caller decides which services the
    /// merge resolves against.
    /// </summary>
    public interface IMailMergeService : ICommandProvider
    {
        /// <summary>
        /// Gets the mail merge document key.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="formatRecordId">The format record id.</param>
        /// <returns></returns>
        string GetMailMergeDocumentKey(IServiceLocator services, RecordId formatRecordId);

        /// <summary>
        /// Mails the merge.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="formatRecordId">The format record id.</param>
        /// <param name="recordUid">The record uid.</param>
        /// <returns></returns>
        MailMergeField[] MailMerge(IServiceLocator services, RecordId formatRecordId, RecordUid recordUid);
    }
}
