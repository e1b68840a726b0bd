namespace update.Crm.Contracts.InfoAreaServices
{
  using update.Crm.Contracts;

  /// <summary>
  /// Provides ops for working with contacts infoarea<br />
  /// Inherits from <see cref="IInfoAreaService"/>.<br />
  /// </summary>
  public interface IContactsInfoAreaService : IInfoAreaService
  {
    /// <summary>
    /// Deletes the recurring communication.
    /// </summary>
    /// <param name="recordId">The record ID.</param>
    /// <param name="scope">The scope.</param>
    void Delete(RecordId recordId, RecurringOperationScope scope);
  }
}
