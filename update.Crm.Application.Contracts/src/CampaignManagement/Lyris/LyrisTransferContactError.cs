/*
 * Describes one contact that failed to transfer: the result code, a message, and a readable
 * description of the target group entity.
 */
namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class LyrisTransferContactError
    {
        #region Public properties
        public LyrisTransferContactResult Result { get; set; }
        public string Message { get; set; }
        public string TargetGroupEntityUserFriendlyDescription { get; set; }
        #endregion
    }
}
