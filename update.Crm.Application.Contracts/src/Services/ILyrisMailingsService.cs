namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// System service that has lyris knowledge about the mailing created for a particular lyris campaign.
    /// </summary>
    public interface ILyrisMailingsService
    {
        /// <summary>
        /// Gets the count of mailings delivered or opened.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        int GetCountOfMailingsDeliveredOrOpened(RecordUid activityUid);
    }
}
