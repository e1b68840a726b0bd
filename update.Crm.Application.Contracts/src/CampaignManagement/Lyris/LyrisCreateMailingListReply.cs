/*
 * Extends LyrisOperationBaseReply with the id string of the created mailing list.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class LyrisCreateMailingListReply : LyrisOperationBaseReply
    {
        #region Public properties
        public string MailingListId { get; set; }
        #endregion
    }
}
